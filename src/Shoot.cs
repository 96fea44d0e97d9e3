/*
 * Fires a bullet toward the mouse when Fire1 is pressed and the cooldown has run out, and keeps at
 * most MaxBullets alive by exploding the oldest. Aim is the mouse position in world space,
 * measured from SpawnPoint when firing and from relativePoint for the angle that ShotIndicator
 * reads.
 */
using System.Collections;
using System.Collections.Generic;
using DefaultNamespace;
using UnityEngine;

public class Shoot : MonoBehaviour
{
    [SerializeField] private Transform relativePoint;
    [SerializeField] private GameObject BulletPrefab;
    [SerializeField] private float ShootSpeed;
    private float Countdown;
    [SerializeField] private Transform SpawnPoint;
    [SerializeField] private float FireCooldown = 0.8f;
    public int MaxBullets = 3;
    private Queue<Bullet> BulletQueue = new Queue<Bullet>();

    // Update is called once per frame
    void Update()
    {
        // Countdown starts at 0 and keeps falling while idle, so the first press fires at once.
        Countdown -= Time.deltaTime;
        if (Input.GetButtonDown("Fire1") && Countdown < 0)
        {
            Fire();
            Countdown = FireCooldown;
        }
    }

    void Fire()
    {
        var bulletObject = Instantiate(BulletPrefab, SpawnPoint.position, Quaternion.identity);
        var direction = GetPath(SpawnPoint.position);
        Debug.Log(direction);
        var bullet = bulletObject.GetComponent<Bullet>();
        bullet.Direction = direction;
        bullet.Speed = ShootSpeed;
        BulletQueue.Enqueue(bullet);
        // With MaxBullets 3, the fourth shot dequeues and explodes the first.
        if (BulletQueue.Count > MaxBullets)
        {
            Debug.Log("Boom!");
            var oldest = BulletQueue.Dequeue();
            oldest.Explode();
        }
    }

    public Vector2 GetPath()
    {
        return GetPath(relativePoint.position);
    }

    public Vector2 GetPath(Vector2 relPoint)
    {
        Vector2 mouseWorld = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        return (mouseWorld - relPoint).normalized;
    }

    public float GetAngle()
    {
        var path = GetPath();
        float radians = Mathf.Atan2(path.y, path.x);
        float degrees = radians * Mathf.Rad2Deg;
        // Atan2 gives -180 to 180, and shifting negatives yields 0 to 360; for example, straight
        // down is -90 and becomes 270.
        if (degrees < 0)
        {
            degrees += 360f;
        }
        return degrees;
    }
}
