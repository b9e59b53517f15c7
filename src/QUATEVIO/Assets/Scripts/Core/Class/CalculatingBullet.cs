/*
 * Converts between a heading in degrees on the horizontal x-z plane and a velocity: GetAim gives
 * the angle from one point to another, GetBulletVelocity turns angle and speed back into a vector.
 */
using UnityEngine;

public class CalculatingBullet
{
    public float GetAim(Vector3 _p1, Vector3 _p2)
    {
        float dir_x = _p2.x - _p1.x;
        float dir_z = _p2.z - _p1.z;
        // Atan2 covers every quadrant, e.g. a target straight along +z gives pi/2, so 90 degrees.
        float direction = Mathf.Atan2 (dir_z, dir_x);
        return direction * (180 / Mathf.PI);
    }
    /* 도,탄속에 따른 벡터를 구함 (증가량)*/
    public Vector3 GetBulletVelocity(float _direction, float _bulletSpeed)
    {
        Vector3 v3Velocity;
        v3Velocity.x = Mathf.Cos ((Mathf.PI / 180) * _direction) * _bulletSpeed;
        v3Velocity.z = Mathf.Sin ((Mathf.PI / 180) * _direction) * _bulletSpeed;
        v3Velocity.y = 0;
        return v3Velocity;
    }
}
