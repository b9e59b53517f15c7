/*
 * Damages the enemy it hits and, only when that hit kills, leaves a fire wall at the spot and
 * returns itself to the pool.
 */
using UnityEngine;
using PathologicalGames;

public class PlayerMageBullet : Bullet
{
    /// <summary>
    /// 敵に攻撃が当たったら城壁を生成する
    /// </summary>
    protected override void HitBulletProc(Collider _other)
	{
		// 敵を倒したら自身の城壁を出す
		EnemyHealth enemyHealth = _other.GetComponent<EnemyHealth>();
		bool isEnemyDead = enemyHealth.TakeDamage(bulletDamage);
		
		if (isEnemyDead)
		{
            var prefab = PoolManager.Pools["Bullet"].prefabs["PlayerMageFireWall"];
            var instancePos = transform.position;
            // The wall height is fixed at 1 whatever the bullet's height; the wall takes the
            // bullet's heading.
            instancePos.y = 1.0f;
            PoolManager.Pools["Bullet"].Spawn(prefab, instancePos, transform.rotation);

            PoolManager.Pools["Bullet"].Despawn(transform);
        }
	}
}
