/*
 * Enemy that breathes fire repeatedly. After a random 2 to 4 seconds of walking it stops, plays
 * "Fire" and spawns a pooled "EnemyFireball". A coroutine then resumes walking and restarts the
 * same interval once the animation ends.
 */
using UnityEngine;
using System.Collections;

public class EnemyZombieDragon : Enemy
{
	
	private bool m_OnFire;
	private float m_FireTime;
	private float m_Timer;
	
	protected override void OnSpawned ()
	{
		base.OnSpawned ();

		gameObject.GetComponent<Animation>().Play("Walk");
		m_FireTime = Random.Range (2.0f, 4.0f);
		m_Timer = 0;
		m_OnFire = true;
		
	}
	
	protected override void FixedUpdate ()
	{
		base.FixedUpdate ();
		if (m_OnArrivalBoader || m_OnDead)
			return;
		
		if (m_OnFire) {
			m_Timer += Time.deltaTime;
			if (m_Timer >= m_FireTime) {
				m_OnFire = false;
				FireProc ();
			}
		}
	}
	
	private void FireProc ()
	{
		// At z of 17 or less it returns before firing while m_OnFire is already false, so no
		// further fire happens for this spawn.
		if (transform.position.z <= 17)
			return;

		m_OnMove = false;
		gameObject.GetComponent<Animation> ().Play ("Fire");

		Transform enemyPrefab = PathologicalGames.PoolManager.Pools ["Bullet"].prefabs ["EnemyFireball"];
		PathologicalGames.PoolManager.Pools ["Bullet"].Spawn (enemyPrefab, transform.position, Quaternion.identity);
		StartCoroutine ("FireAnimationEndCheck");
	}

	private IEnumerator FireAnimationEndCheck()
	{
		while(true){
			yield return new WaitForSeconds(0.5f);
			if (!GetComponent<Animation> ().IsPlaying ("Fire")) {
				gameObject.GetComponent<Animation> ().Play ("Walk");
				m_OnMove = true;
				m_Timer = 0;
				m_OnFire = true;
				break;
			}
		}
	}

}
