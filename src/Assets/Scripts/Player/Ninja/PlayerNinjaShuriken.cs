/*
 * Spins each shuriken as it leaves the pool and despawns it only when its hit kills the enemy.
 */
using UnityEngine;
using PathologicalGames;

public class PlayerNinjaShuriken : Bullet
{
	protected override void OnSpawned()
	{
		base.OnSpawned();
		// The spin torque about Y is added after the base spawn handling.
		gameObject.GetComponent<Rigidbody>().AddTorque(0.0f, 400.0f, 0.0f);
    }

    protected override void HitBulletProc(Collider _other)
	{
		// 敵を倒したら自身のタマも消す
		EnemyHealth enemyHealth = _other.GetComponent<EnemyHealth>();
		bool isEnemyDead = enemyHealth.TakeDamage(bulletDamage);
		
		if (isEnemyDead)
		{
			PoolManager.Pools["Bullet"].Despawn(transform);
		}
	}
}
