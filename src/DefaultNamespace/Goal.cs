/*
 * Shows the win screen the first time a bullet collides with this object, instantiating WinCanvas
 * at the world origin.
 */
using UnityEngine;

namespace DefaultNamespace
{
    public class Goal : MonoBehaviour
    {

        /// <summary>
        /// Latches after the first win, so later bullet hits don't spawn another canvas.
        /// </summary>
        private bool HasWon;

        public GameObject WinCanvas;
        // Start is called before the first frame update
        void Start()
        {
            HasWon = false;
        }

        private void OnCollisionEnter2D(Collision2D collision)
        {
            if(collision.gameObject.tag == "Bullet" && !HasWon)
            {
                Win();
                HasWon = true;
            }
        }

        private void Win()
        {
            Instantiate(WinCanvas, Vector3.zero, Quaternion.identity);
            Debug.Log("Woo grats!");
        }
    }
}
