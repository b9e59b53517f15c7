/*
 * Health for an enemy that dodges most hits by jumping. Hits during a jump are ignored; otherwise
 * two in three hits become dodges until three dodges have happened, after which every hit lands. A
 * distance stored by KnockBack is applied on the next landed hit.
 */
using UnityEngine;

public class EnemyHealthZombieUsagi : EnemyHealth {

	// ジャンプ中
	private bool m_OnJump;
	// 回避回数
	private int dodgeCount;

	private bool onKnockBack;
	private float distance;

	protected override void OnSpawned ()
	{
		base.OnSpawned ();

		m_OnJump = false;
		onKnockBack = false;
		dodgeCount = 0;

	}

	public override bool TakeDamage (float _amount)
	{

		// ジャンプ中
		if (m_OnJump) {
			onKnockBack = false;
			return false;
		}

		if (dodgeCount >= 3) {
			DamageProc(_amount);
			return true;
		}


		// Random.Range with ints excludes the upper bound, giving 0, 1 or 2; only 0 lands the hit.
		int damageRandom = Random.Range (0, 3);
		// 回避判定
		if (damageRandom > 0) {
			onKnockBack = false;
			dodgeCount++;
			gameObject.GetComponent<EnemyZombieUsagi> ().JumpProc ();
			return false;
		}

		DamageProc (_amount);

		return true;
	}

	private void DamageProc (float _amount)
	{
		// The stored knock-back moves the enemy along z, and dodges and ignored hits clear it
		// without moving.
		if (onKnockBack) {
			onKnockBack = false;
			Vector3 pos = gameObject.transform.position;
			pos.z += distance;
			gameObject.transform.position = pos;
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
		
	}


	public void SetOnJump (bool _onJump)
	{
		m_OnJump = _onJump;
	}

	public void KnockBack ( float _distance){
		distance = _distance;
		onKnockBack = true;
	}
}
