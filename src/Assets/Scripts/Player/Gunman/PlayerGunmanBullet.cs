/*
 * Gives each gunman bullet a timed lifetime and removes it early once it kills an enemy.
 */
using PathologicalGames;
using UnityEngine;

public class PlayerGunmanBullet : Bullet
{
	protected override void OnSpawned()
	{
		if (ApplicationController.playerLevel[ApplicationController.selectPlayerNo] == 4)
		{
			// At level 4 the lifetime is set to one second before the timed despawn is scheduled
			// below.
			bulletLifeTime = 1.0f;
		}

		// The pool despawns the bullet bulletLifeTime seconds after this spawn.
		PoolManager.Pools["Bullet"].Despawn(transform, bulletLifeTime);
    }

    /// <summary>
    /// 敵に当たったときの処理
    /// </summary>
    protected override void HitBulletProc(Collider _other)
	{
		// 敵を倒したら自身のタマも消す
		EnemyHealth enemyHealth = _other.GetComponent<EnemyHealth>();
		var isEnemyDead = enemyHealth.TakeDamage(bulletDamage);

		// This override leaves the bullet active when its target survives, so it can go on to hit
		// further enemies.
		if (isEnemyDead)
		{
            PoolManager.Pools["Bullet"].Despawn(transform);
        }
	}
}
