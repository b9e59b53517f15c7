/*
 * Enemy that summons twice on its approach, at z 35 and again at z 28. Each time it stops, plays
 * "Summons" and spawns a row of five pooled "zombieSummon" enemies, and a coroutine resumes
 * walking once the animation ends. While summoning, the base trigger stay and exit handling is
 * skipped.
 */
using UnityEngine;
using System.Collections;

public class EnemyZombieJiji : Enemy
{
	// 最初の召喚完了フラグ
	private bool m_FinishFirstSummon;
	// 2度目の召喚完了フラグ
	private bool m_FinishSecondSummon;
	// 召喚中
	private bool m_OnSummon;

	
	protected override void OnSpawned ()
	{
		base.OnSpawned ();
		gameObject.GetComponent<Animation>().Play("Walk");
		m_FinishFirstSummon = false;
		m_FinishSecondSummon = false;
		m_OnSummon = false;
	}

	protected override void FixedUpdate ()
	{
		base.FixedUpdate ();
		if (m_OnArrivalBoader || m_OnDead)
			return;

		if (gameObject.transform.position.z <= 35 && !m_FinishFirstSummon) {
			m_FinishFirstSummon = true;
			SummonProc ();
		}
		if (gameObject.transform.position.z <= 28 && !m_FinishSecondSummon) {
			m_FinishSecondSummon = true;
			SummonProc ();
		}
	}
	
	private void SummonProc ()
	{
		m_OnSummon = true;
		m_OnMove = false;
		gameObject.GetComponent<Animation>().Play("Summons");
		StartCoroutine ("SummonAnimationEndCheck");
		Vector3 spawnPos = transform.position;
		spawnPos.y = -2;
		spawnPos.z -= 2;
		// x starts at -7.5 and gains 2.5 before each spawn, giving -5, -2.5, 0, 2.5 and 5 wherever
		// this enemy stands; y is -2, and z is 2 less than this enemy's.
		spawnPos.x = -7.5f;

		for (int i = 0; i < 5; i++) {
			spawnPos.x += 2.5f;
			Transform summonPrefab = PathologicalGames.PoolManager.Pools ["Enemy"].prefabs ["zombieSummon"];
			PathologicalGames.PoolManager.Pools ["Enemy"].Spawn (summonPrefab, spawnPos, Quaternion.Euler(-15, 180,0));
		}
	}

	private IEnumerator SummonAnimationEndCheck()
	{
		while(true){
			// Polling every 0.5 s can delay walking by up to half a second after the animation
			// ends.
			yield return new WaitForSeconds(0.5f);
			if (!GetComponent<Animation> ().IsPlaying ("Summons")) {
				gameObject.GetComponent<Animation> ().Play ("Walk");
				m_OnSummon = false;
				m_OnMove = true;
				break;
			}
		}
	}

	/// <summary>
	/// Raises the trigger stay event.
	/// </summary>
	/// <param name="_other">Other.</param>
	protected override void OnTriggerStay (Collider _other)
	{
		if (m_OnSummon)
			return;

		base.OnTriggerStay (_other);
	}

	/// <summary>
	/// Raises the trigger exit event.
	/// </summary>
	/// <param name="_other">Other.</param>
	protected override void OnTriggerExit (Collider _other)
	{
		if (m_OnSummon)
			return;
		
		base.OnTriggerExit (_other);
	}
}
