/*
 * Enemy that starts shooting once its local z is 37 or less, firing bursts of three shots aimed
 * near the player and then resting. With the default m_ShotTime of 2, shots come 2 s apart. The
 * next burst's first shot comes 5 s after the last: 3 s of rest, then 2 s of timer.
 */
using UnityEngine;

public class EnemyZombie1e : Enemy
{
	
	private bool m_OnShot;
	private float m_Timer;
	public float m_ShotTime = 2;
	public float m_BulletSpeed = 10f;
	// ショットカウント
	private int m_ShotCount;

	protected override void OnSpawned ()
	{
		base.OnSpawned ();
		m_OnShot = true;
		m_Timer = 0;
		m_ShotCount = 0;
	}
	
	protected override void FixedUpdate ()
	{
		base.FixedUpdate ();
		if (m_OnArrivalBoader || m_OnDead)
			return;

		if (gameObject.transform.localPosition.z <= 37) {
			m_Timer += Time.deltaTime;

			if (m_OnShot) {
				if (m_Timer >= m_ShotTime) {
					m_Timer = 0;
					ShotBullet ();
					m_ShotCount++;
					// The count reaches 3 on the third shot, which ends the burst.
					if (m_ShotCount > 2) {
						m_OnShot = false;
					}
				}
			}
			else {
				if (m_Timer >= 3) {
					m_Timer = 0;
					m_ShotCount = 0;
					m_OnShot = true;
				}
			}
		}
	}
	
	private void ShotBullet ()
	{

		Transform bulletPrefab = PathologicalGames.PoolManager.Pools ["Bullet"].prefabs ["ZombieBullet"];
		Transform bullet = PathologicalGames.PoolManager.Pools ["Bullet"].Spawn (bulletPrefab, gameObject.transform.position, Quaternion.identity);

		GameObject player = GameObject.FindWithTag ("Player").gameObject;
		Vector3 pos = player.transform.position;
		// The aim point is the player shifted by a random x between -3 and 3, so shots spread
		// around the target.
		float addX = Random.Range (-3.0f, 3.0f);
		pos.x += addX;

		CalculatingBullet calcBullet = new CalculatingBullet ();
		float aim = calcBullet.GetAim (base.gameObject.transform.position, pos);
		Vector3 velocity = calcBullet.GetBulletVelocity (aim, m_BulletSpeed);
		bullet.GetComponent<Rigidbody> ().velocity = velocity;
		
	}
}
