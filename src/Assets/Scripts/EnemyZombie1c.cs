/*
 * Enemy that stands still for one second after spawning before it starts moving.
 */
using UnityEngine;

public class EnemyZombie1c : Enemy
{
	// リスポーン開始待ち
	private bool m_OnWait;
	// リスポーンタイマー
	private float m_WaitTimer;

	protected override void OnSpawned ()
	{
		// Base OnSpawned is not called; these resets replace it and leave m_OnMove false during
		// the wait.
		gameObject.transform.tag = "Enemy";
		m_OnDead = false;
		m_OnMoveRight = false;
		m_OnMoveLeft = false;
		m_OnMove = false;
		m_OnArrivalBoader = false;
		m_WaitTimer = 0;
		m_OnWait = true;
	}

	protected override void FixedUpdate ()
	{
		base.FixedUpdate ();


		if (m_OnWait) {
			m_WaitTimer += Time.deltaTime;
			// 生成開始
			if (m_WaitTimer >= 1.0f) {
				m_OnWait = false;
				m_OnMove = true;
			}
		}


	}

}
