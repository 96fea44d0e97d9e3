/*
 * Launches a projectile along Direction on spawn, and when Shoot calls Explode it removes the
 * projectile with a 1.4-second fade and shake before destroying it.
 */
using DG.Tweening;
using UnityEngine;

namespace DefaultNamespace
{
    public class Bullet : MonoBehaviour
    {
        public Vector2 Direction;
        public float Speed;


        void Start()
        {
            // A single push in the first frame; after that the body moves under physics alone.
            GetComponent<Rigidbody2D>().AddForce(Direction*Speed);
        }

        public void Explode()
        {
            // Physics and collision go off first, so the dying bullet no longer affects areas or
            // the goal.
            GetComponent<Rigidbody2D>().simulated = false;
            GetComponent<Collider2D>().enabled = false;
            GetComponent<SpriteRenderer>().DOFade(0, 1.4F);
            transform.DOShakePosition(1.4F, 0.7F, 10, 90, false).SetEase(Ease.OutCubic).OnComplete(() =>
            {
                if(gameObject != null)
                    Destroy(gameObject);
            });
        }
    }
}
