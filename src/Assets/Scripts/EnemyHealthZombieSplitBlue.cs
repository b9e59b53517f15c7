/*
 * Health for an enemy whose every hit lowers health. The killing hit shows the damage effect and
 * runs OnDeath, while any other hit, including hits after death, shows the shield spark effect
 * instead.
 */
using UnityEngine;

public class EnemyHealthZombieSplitBlue : EnemyHealth
{
	// 盾ダメージエフェクト名
	public string m_ShieldDamageEffectName = "FX_WoodSpark";

	public override bool TakeDamage (float _amount)
	{
		playEnemyHealth -= _amount;
		if (playEnemyHealth <= 0 && !onDead) {
			Transform effectPrefab = PathologicalGames.PoolManager.Pools ["Effect"].prefabs [m_DamageEffectName];
			PathologicalGames.PoolManager.Pools ["Effect"].Spawn (effectPrefab, transform.position, Quaternion.identity);
			// 敵死亡共通処理
			OnDeath ();
		}
		else {
			// The spark is raised 1 unit and moved 1 unit toward -z.
			Vector3 sparkPos = transform.position;
			sparkPos.y += 1;
			sparkPos.z -= 1;
			Transform effectPrefab = PathologicalGames.PoolManager.Pools ["Effect"].prefabs[m_ShieldDamageEffectName];
			PathologicalGames.PoolManager.Pools ["Effect"].Spawn (effectPrefab, sparkPos, Quaternion.identity);
		}
		return true;
	}
}
