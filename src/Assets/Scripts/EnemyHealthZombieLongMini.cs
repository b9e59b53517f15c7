/*
 * Health for a mini enemy that is immune from spawn until LandingProc is called; after that, each
 * hit lowers health, spawns the damage effect and runs OnDeath once health reaches zero.
 */
using UnityEngine;

public class EnemyHealthZombieLongMini : EnemyHealth
{
	private bool m_OnBlowOff;

	protected override void OnSpawned ()
	{
		base.OnSpawned ();

		m_OnBlowOff = true;
	}

	public override bool TakeDamage (float _amount)
	{
		// Returning false reports the hit as not taken.
		if (m_OnBlowOff) {
			return false;
		}

		playEnemyHealth -= _amount;
		
		Transform effectPrefab = PathologicalGames.PoolManager.Pools ["Effect"].prefabs [m_DamageEffectName];
		PathologicalGames.PoolManager.Pools ["Effect"].Spawn (effectPrefab, transform.position, Quaternion.identity);
		if (playEnemyHealth <= 0) {
			if (!onDead) {
				// 敵死亡共通処理
				OnDeath ();
			}
		}

		return true;
	}
	
	public void LandingProc (){
		m_OnBlowOff = false;
	}
}
