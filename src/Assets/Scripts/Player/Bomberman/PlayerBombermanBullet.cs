/*
 * Moves a pooled bomb bullet until it leaves the play area or touches an enemy, pool enemy, field,
 * item box or helpman, and then explodes. The explosion spawns an effect and damages enemies and
 * item boxes inside m_ExplosionRadius. It then asks the Player-tagged object to run
 * ExplosiveBullet at its position and returns itself to the Bullet pool.
 */
using UnityEngine;
using PathologicalGames;

public class PlayerBombermanBullet : MonoBehaviour
{
	public string m_ExplosionEffectName;

	public float m_BulletDamage = 5f;
	public float m_ExplosionRadius = 2f;
	
	private void OnSpawned()
	{
		// From level 2 the blast radius is set to 3 instead of the default 2 each time the bullet
		// is taken from the pool.
		if (ApplicationController.playerLevel[ApplicationController.selectPlayerNo] >= 2)
        {
			m_ExplosionRadius = 3;
		}
	}

	// Update is called once per frame
	void Update()
	{
		// 画面外の場合破棄する
		if (this.transform.position.x > 10 || this.transform.position.x < -10 || this.transform.position.y < -5)
		{
			// Bounds are x outside -10..10 or y below -5; the bullet goes back to the pool rather
			// than being destroyed.
			PoolManager.Pools["Bullet"].Despawn(this.transform);
		}
	}

	private void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Enemy" || other.gameObject.tag == "PoolEnemy" || other.gameObject.tag == "Field" || other.gameObject.tag == "ItemBox" || other.gameObject.tag == "Helpman")
		{
			if (other.gameObject.tag == "Helpman")
			{
				// A helpman is only hit directly here; the blast loop below never damages it.
				other.gameObject.SendMessage("TakeDamage");
			}

            var effectPrefab = PoolManager.Pools["Effect"].prefabs[m_ExplosionEffectName];

            var effectPos = transform.position;
            // The effect is raised 1.5 units only for display; the damage sphere still uses the
            // bullet's own position.
            effectPos.y += 1.5f;

			PoolManager.Pools["Effect"].Spawn(effectPrefab, effectPos, effectPrefab.transform.rotation);
			// Damage comes only from this sphere query; the collider that triggered the hit gets
			// no separate damage.
			var cols = Physics.OverlapSphere(this.transform.position, m_ExplosionRadius);
			for (int i = 0; i < cols.Length; i++)
			{
				if (cols[i].gameObject.tag == "Enemy" || cols[i].gameObject.tag == "PoolEnemy")
				{
					var enemyHealth = cols[i].GetComponent<EnemyHealth>();
					enemyHealth.TakeDamage(m_BulletDamage);
				}
				if (cols[i].gameObject.tag == "ItemBox")
				{
					cols[i].gameObject.SendMessage("TakeDamage", m_BulletDamage);
				}
			}

			// DontRequireReceiver lets this pass silently when the player object has no
			// ExplosiveBullet method.
			GameObject.FindGameObjectWithTag("Player").SendMessage("ExplosiveBullet", this.transform.position, SendMessageOptions.DontRequireReceiver);
			
			PoolManager.Pools["Bullet"].Despawn(this.transform);
		}
	}
}
