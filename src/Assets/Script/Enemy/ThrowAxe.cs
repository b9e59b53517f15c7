/*
 * A pooled enemy projectile that spins about the y axis from an applied torque and flies toward -z
 * at speed 12.
 */
using UnityEngine;

public class ThrowAxe : EnemyBullet
{
    #region 準備処理
    protected override void OnSpawned()
    {
        base.OnSpawned();
        gameObject.GetComponent<Rigidbody>().AddTorque(0, 400, 0);
        gameObject.GetComponent<Rigidbody>().velocity = Vector3.forward * -12;
    }
    #endregion
}
