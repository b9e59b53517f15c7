/*
 * Turret bullet that damages objects tagged "Enemy" or "PoolEnemy" on trigger contact, and returns
 * itself to the "Bullet" pool only when TakeDamage reports true.
 */
using UnityEngine;

public class FortGuardBullet : Bullet {

    // 何かぶつかった時に呼ばれるイベント関数.
    protected override void OnTriggerEnter (Collider other)
    {
        // ぶつかった時処理を行うメソッド.
        if (other.gameObject.tag == "Enemy" ||
            other.gameObject.tag == "PoolEnemy")
        {
            // ヒット時の弾の処理を行うメソッド.
            HitBulletProc (other);
        }
    }

    // 敵の処理を行うメソッド.
    protected override void HitBulletProc (Collider _other)
    {
        EnemyHealth enemyHealth = _other.GetComponent<EnemyHealth>();
        bool result = enemyHealth.TakeDamage(bulletDamage);
        // When TakeDamage returns false, the bullet stays spawned and keeps flying.
        if (result)
        {
            PathologicalGames.PoolManager.Pools["Bullet"].Despawn(transform);
        }
    }
}
