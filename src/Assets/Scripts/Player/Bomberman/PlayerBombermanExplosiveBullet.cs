/*
 * Drives the small burst bullets that PlayerBomberman.ExplosiveBullet spawns. Each one flies until
 * it leaves the play area or touches an enemy, pool enemy, field or item box. It then spawns its
 * effect, damages enemies and item boxes within m_ExplosionRadius and returns to the Bullet pool.
 * It sends no ExplosiveBullet message and ignores helpmen, so a burst never spawns another burst.
 */
using UnityEngine;
using PathologicalGames;

public class PlayerBombermanExplosiveBullet : MonoBehaviour
{
	public string m_ExplosionEffectName;

	public float m_BulletDamage = 5f;
	public float m_ExplosionRadius = 2f;

	// Update is called once per frame
	void Update()
	{
		// 画面外の場合破棄する
		if (this.transform.position.x > 10 || this.transform.position.x < -10 || this.transform.position.y < -5)
		{
            // Same bounds as the main bomb bullet: x outside -10..10 or y below -5.
            PoolManager.Pools["Bullet"].Despawn(transform);
		}
	}

	private void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Enemy" || other.gameObject.tag == "PoolEnemy" || other.gameObject.tag == "Field" || other.gameObject.tag == "ItemBox")
		{
			var effectPrefab = PoolManager.Pools["Effect"].prefabs[m_ExplosionEffectName];
			PoolManager.Pools["Effect"].Spawn(effectPrefab, this.transform.position, effectPrefab.transform.rotation);
			
			// The radius stays at the inspector value, 2 by default, because nothing here raises
			// it with the level.
			var cols = Physics.OverlapSphere(this.transform.position, m_ExplosionRadius);
			for (int i = 0; i < cols.Length; i++)
			{
				if (cols[i].gameObject.tag == "Enemy" || cols[i].gameObject.tag == "PoolEnemy")
				{
					var enemyHealth = cols[i].GetComponent<EnemyHealth>();
					enemyHealth.TakeDamage(m_BulletDamage);
				}
				if(cols[i].gameObject.tag == "ItemBox")
				{
					cols[i].gameObject.SendMessage("TakeDamage", m_BulletDamage);
				}
			}

            PoolManager.Pools["Bullet"].Despawn(transform);
		}
	}
}
