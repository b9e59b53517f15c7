/*
 * Health for a shielded enemy. Hits drain the shield first, each showing a spark effect and
 * calling ShieldDamage on EnemyZombieShield with the remaining shield value. Once the shield is at
 * or below zero, hits go to normal health, and the killing hit calls DeathDamage before OnDeath.
 */
using UnityEngine;

public class EnemyHealthZombieShield : EnemyHealth {

	// 盾のライフ
	public float shieldHealth;
	// 盾プレイ中のライフ
	protected float playShieldHealth;

	// 盾ダメージエフェクト名
	public string m_ShieldDamageEffectName = "FX_WoodSpark";

	protected override void OnSpawned ()
	{
		base.OnSpawned ();
		// The shield is restored on each pooled spawn.
		playShieldHealth = shieldHealth;
	}

	public override bool TakeDamage (float _amount)
	{
		// 盾ライフが残っているか
		if (playShieldHealth > 0) {
			// 盾ダメージ
			playShieldHealth -= _amount;

			// Overflow does not carry into health: a shield of 5 hit for 8 ends at -3 with health
			// untouched, and only the next hit reaches health.
			Vector3 sparkPos = transform.position;
			sparkPos.x += 0.5f;
			sparkPos.y += 1;
			sparkPos.z -= 1;

			Transform effectPrefab = PathologicalGames.PoolManager.Pools ["Effect"].prefabs[m_ShieldDamageEffectName];
			PathologicalGames.PoolManager.Pools ["Effect"].Spawn (effectPrefab, sparkPos, Quaternion.identity);

			gameObject.GetComponent<EnemyZombieShield>().ShieldDamage(playShieldHealth);
		}
		// 通常ダメージ
		else {
			playEnemyHealth -= _amount;
			Transform effectPrefab = PathologicalGames.PoolManager.Pools ["Effect"].prefabs[m_DamageEffectName];
			PathologicalGames.PoolManager.Pools ["Effect"].Spawn (effectPrefab, transform.position, Quaternion.identity);
			if (playEnemyHealth <= 0) {
				if (!onDead) {
					gameObject.GetComponent<EnemyZombieShield>().DeathDamage();
					// 敵死亡共通処理
					OnDeath ();
				}
			}
		}

		return true;
	}
}
