/*
 * Tints a trigger sprite by its IsOn flag and sets the gravity of bodies inside it, while
 * TimeSwitch flips IsOn on a timer. While on, bullets inside float (gravity 0) and objects tagged
 * AAGravityBox fall upward (-1). While off, both get normal gravity 1.
 */
using DG.Tweening;
using UnityEngine;

public class AreaAffector : MonoBehaviour
{
    public bool IsOn;
    
    /// <summary>
    /// Both colours share alpha 120/255, so the area stays see-through in either state.
    /// </summary>
    private static readonly Color OnColor = new Color(225f/255f, 194f/255f, 91f/255f, 120f/255f);
    private static readonly Color OffColor = new Color(225f/255f, 91f/255f, 91f/255f, 120f/255f);
    private bool WasOn;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Colour is written only when IsOn changes, so the first update paints OnColor only if
        // IsOn starts true.
        if (IsOn != WasOn)
        {
            WasOn = IsOn;
            if (IsOn)
            {
                GetComponent<SpriteRenderer>().color = OnColor;
            }
            else
            {
                GetComponent<SpriteRenderer>().color = OffColor;
            }
        }
    }
    /// <summary>
    /// Runs each frame a collider stays inside, so a flip of IsOn also reaches bodies already in
    /// the area.
    /// </summary>
    private void OnTriggerStay2D(Collider2D collider)
    {
        if (IsOn)
        {
            TriggerObject(collider, false);
        }
        else
        {
            TriggerObject(collider, true);
        }
    }

    /// <summary>
    /// Leaving applies the on-state values whatever IsOn is: bullets get gravity 0 and boxes -1.
    /// </summary>
    private void OnTriggerExit2D(Collider2D collider)
    {
        TriggerObject(collider, false);
    }

    private void TriggerObject(Collider2D collider, bool gravityOn)
    {
        var rb = collider.attachedRigidbody;

        if (collider.gameObject.tag == "Bullet")
        {
            rb.gravityScale = gravityOn ? 1 : 0;
        }
        else if (collider.gameObject.tag == "AAGravityBox")
        {
            rb.gravityScale = gravityOn ? 1 : -1;
        }
    }
}
