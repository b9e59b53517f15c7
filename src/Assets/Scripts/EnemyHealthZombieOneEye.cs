/*
 * Health for an enemy that survives non-lethal hits by paying out coins and jumping: its collider
 * is switched off, movement stops, and a coroutine restores both once the "Jump" animation
 * finishes. A lethal hit instead shows the damage effect and runs OnDeath.
 */
using UnityEngine;
using System.Collections;

public class EnemyHealthZombieOneEye : EnemyHealth
{

	public int damageCoin;

	protected override void OnSpawned ()
	{
		base.OnSpawned ();
		// Re-enabled on each spawn so a pooled instance does not come back with the collider left
		// off by an interrupted jump.
		gameObject.transform.GetComponent<BoxCollider>().enabled = true;

	}

	public override bool TakeDamage (float _amount)
	{
		playEnemyHealth -= _amount;
		// Both branches require !onDead, so hits on an already dying enemy only lower health.
		if (playEnemyHealth <= 0 && !onDead) {
			Transform effectPrefab = PathologicalGames.PoolManager.Pools ["Effect"].prefabs [m_DamageEffectName];
			PathologicalGames.PoolManager.Pools ["Effect"].Spawn (effectPrefab, transform.position, Quaternion.identity);
			// 敵死亡共通処理
			OnDeath ();
		}
		else if (!onDead) {
			Transform effectPrefab = PathologicalGames.PoolManager.Pools["Effect"].prefabs["FX_CoinBurst"];
			Vector3 spawnPos = transform.position;
			spawnPos.y += 1.5f;
			spawnPos.z -= 1;

			PathologicalGames.PoolManager.Pools["Effect"].Spawn(effectPrefab, spawnPos, Quaternion.identity);
			// Passes damageCoin to the game controller's AddScoreProc on every surviving hit.
			GameObject.FindWithTag("GameController").GetComponent<GameplayController>().AddScoreProc(0,damageCoin, gameObject.transform.position);
			gameObject.transform.GetComponent<BoxCollider>().enabled = false;
			var attackComp = gameObject.GetComponent<EnemyZombieOneEye>();
			attackComp.StopMove();
			gameObject.GetComponent<Animation>().Play("Jump");
			StartCoroutine("JumpAnimationEndCheck");
		}

		return true;
	}

	private IEnumerator JumpAnimationEndCheck()
	{
		while(true){
			// Polling every 0.5 s means the collider and running can return up to half a second
			// after the animation ends.
			yield return new WaitForSeconds(0.5f);
			if (!GetComponent<Animation>().IsPlaying("Jump")) {
				gameObject.transform.GetComponent<BoxCollider>().enabled = true;
				var attackComp = gameObject.GetComponent<EnemyZombieOneEye>();
				attackComp.StartMoveRun();
				break;
			}
		}
	}

	public override void ShotReturnBullet ()
	{

	}
}
