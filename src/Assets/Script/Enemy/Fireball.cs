/*
 * A pooled enemy projectile that is given a speed of 15 toward -z at each spawn.
 */
using UnityEngine;

public class Fireball : EnemyBullet 
{
    #region 準備処理
    protected override void OnSpawned()
    {
        base.OnSpawned();
        gameObject.GetComponent<Rigidbody>().velocity = Vector3.forward * -15;
    }
    #endregion
}
