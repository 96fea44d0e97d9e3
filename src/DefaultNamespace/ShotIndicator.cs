/*
 * Rotates this indicator each frame to the aim angle from the parent Shoot, clamped between
 * minAngle and maxAngle degrees.
 */
using UnityEngine;

namespace DefaultNamespace
{
    public class ShotIndicator : MonoBehaviour
    {
        private Shoot shooter;
        [SerializeField] private float maxAngle;
        [SerializeField] private float minAngle;

        void Awake()
        {
            shooter = GetComponentInParent<Shoot>();
        }
        // Update is called once per frame
        void Update()
        {
            float angle = shooter.GetAngle();
            if (angle > maxAngle)
            {
                // Angles run 0 to 360, so one past 180 counts as wrapped below minAngle. With min
                // 10 and max 80, an angle of 200 gives 10 and an angle of 120 gives 80.
                if (angle > 180f)
                {
                    angle = minAngle;
                }
                else
                {
                    angle = maxAngle;
                }
            }
            else
            {
                angle = Mathf.Max(minAngle, angle);
            }
            
            
            gameObject.transform.localEulerAngles = new Vector3(0, 0, angle);
        }
    }
}
