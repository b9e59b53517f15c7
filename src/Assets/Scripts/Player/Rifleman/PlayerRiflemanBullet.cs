/*
 * Routes trigger contacts by tag to the enemy, helpman and item box handlers. On enemies it only
 * deals damage, so this code does not stop the bullet when it hits an enemy.
 */
using UnityEngine;
using PathologicalGames;

public class PlayerRiflemanBullet : Bullet
{
    protected override void OnTriggerEnter(Collider other)
	{
        if (other.gameObject.tag == "Enemy" || other.gameObject.tag == "PoolEnemy")
        {
            HitBulletProc(other);
        }

        // ヘルプマンに当たった
        if (other.gameObject.tag == "Helpman")
        {
            HitHelpman(other);
        }

        // アイテムボックスに当たった
        if (other.gameObject.tag == "ItemBox")
        {
            HitItemBox(other);
        }
    }

    /// <summary>
    /// 敵に当たったときの処理
    /// </summary>
    protected override void HitBulletProc(Collider _other)
	{
		// The result of TakeDamage is not used, so a kill does not affect the bullet.
		EnemyHealth enemyHealth = _other.GetComponent<EnemyHealth>();
		enemyHealth.TakeDamage(bulletDamage);
    }
}
