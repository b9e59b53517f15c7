/*
 * Enemy that shoots at the player every m_ShotTime seconds, 3 by default, while neither
 * m_OnArrivalBoader nor m_OnDead is set. The timer restarts on each spawn and after each shot.
 */
using UnityEngine;

public class EnemyZombie1b : Enemy
{

	public float m_ShotTime = 3;
	public float m_BulletSpeed = 10f;
	private float m_Timer;


	protected override void OnSpawned ()
	{
		base.OnSpawned ();
		m_Timer = 0;
	}
	
	protected override void FixedUpdate ()
	{
		base.FixedUpdate ();
		if (m_OnArrivalBoader || m_OnDead)
			return;

		m_Timer += Time.deltaTime;
		if (m_Timer >= m_ShotTime) {
			m_Timer = 0;
			ShotBullet ();
		}

	}

	// 弾発射
	private void ShotBullet ()
	{
		EnemyShotBullet shotBullet = new EnemyShotBullet ();
		shotBullet.Shot (gameObject.transform.position, m_BulletSpeed);
	}

}
