/*
 * Moves a pooled boomerang along one of two flights and damages what it touches on the way.
 * NormalBoomerangThrow runs the Throw coroutine, which drives the rigidbody around a closed loop
 * in front of the thrower and despawns it back at the start. SnipeBoomerangThrow instead sets a
 * straight velocity toward a target. Update reverses that velocity once the target distance or the
 * return time is reached, then despawns the boomerang when it passes the player's z. Both flights
 * end by messaging CarryBackBoomerang to the Player-tagged object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;

public class PlayerBoomerangBullet : Bullet
{
	/// <summary>
	/// Set only by SnipeBoomerangThrow; Update reads it only in the return phase, and only the
	/// snipe flight enters that phase.
	/// </summary>
	private Transform m_PlayerTransform;
	private float m_ReturnBoomerangTime;
	/// <summary>
	/// The snipe flight has two phases: this flag marks the outbound leg and
	/// m_OnCheckReturnBoomerang marks the return leg; ReturnBoomerang clears the first and sets the
	/// second.
	/// </summary>
	private bool m_OnCheckSnipeShot;
	private float m_Timer;
	private bool m_OnCheckReturnBoomerang;
	private float m_Distance;
	
	private Vector3 m_MoveStartPos;		// 発射された位置
	private Vector3 m_ReturnBulletVelocity;	// 巻き戻りの弾速

	protected override void OnSpawned()
	{
		// Pooled instances are reused, so the phase flags must be cleared here, or a reused
		// boomerang would resume an old snipe flight.
		m_Timer = 0.0f;
		m_OnCheckSnipeShot = false;
		m_OnCheckReturnBoomerang = false;
	}

	protected override void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Enemy" || other.gameObject.tag == "PoolEnemy")
		{
			// The overridden hit only deals damage, so the boomerang keeps flying through enemies.
			HitBulletProc(other);
		}

        // ヘルプマンに当たった
        if (other.gameObject.tag == "Helpman")
        {
            HitHelpman(other);
        }

        // アイテムボックスに当たった
        if (other.gameObject.tag == "ItemBox")
        {
            HitItemBox(other);
        }
	}

	// Update is called once per frame
	void Update()
	{
		if (m_OnCheckSnipeShot)
		{
			m_Timer += Time.deltaTime;
			// Either this time limit or the distance check below flips the flight; both may call
			// ReturnBoomerang in the same frame, which only repeats the same assignments.
			if (m_ReturnBoomerangTime <= m_Timer)
			{
				ReturnBoomerang();
			}

			// 発射された位置から敵までの距離
			var distance = Vector3.Distance(m_MoveStartPos, transform.position);

			// 予定の位置に達したら巻き戻りの弾道へ移行
			if (distance > m_Distance)
			{
				ReturnBoomerang();
			}
		}

		if (m_OnCheckReturnBoomerang)
		{
			// The return ends when the boomerang reaches or passes the player's z. For example,
			// with the player at z 0 and the boomerang coming back from z 8, it despawns on the
			// first frame its z is 0 or less.
			if (transform.position.z <= m_PlayerTransform.transform.position.z)
			{
				m_OnCheckReturnBoomerang = false;
				GameObject.FindGameObjectWithTag("Player").SendMessage("CarryBackBoomerang", SendMessageOptions.DontRequireReceiver);
				PoolManager.Pools["Bullet"].Despawn(transform);
			}
		}
	}

	/// <summary>
	/// 巻き戻りの弾道へ切り替える処理
	/// </summary>
	private void ReturnBoomerang()
	{
		m_OnCheckSnipeShot = false;

		// The return velocity is the exact negative of the outbound one, so the boomerang retraces
		// its line at the same speed.
		GetComponent<Rigidbody>().velocity = m_ReturnBulletVelocity;
		m_OnCheckReturnBoomerang = true;
	}

	/// <summary>
	/// 弾と敵が当たったときの処理
	/// </summary>
	protected override void HitBulletProc(Collider _other)
	{
		EnemyHealth enemyHealth = _other.GetComponent<EnemyHealth>();
		enemyHealth.TakeDamage(bulletDamage);
	}

	/// <summary>
	/// 通常発射
	/// </summary>
	public void NormalBoomerangThrow(Transform _shotTransform)
	{
		StartCoroutine(Throw(12.0f, 3.0f, _shotTransform, 1.5f));
	}

	/// <summary>
	/// スナイプモードの弾道で投げる
	/// </summary>
	public void SnipeBoomerangThrow(Transform _playerTransform, float _bulletSpeed, Vector3 _enemyPos, float _bulletReturnTime)
	{
		// 弾速と戻り時間は固定値を使う
		_bulletSpeed = 40.0f;
		_bulletReturnTime = 0.8f;

		m_PlayerTransform = _playerTransform;
		m_ReturnBoomerangTime = _bulletReturnTime;
		
		m_MoveStartPos = transform.position;
		// The outbound leg length is the straight distance to the enemy, measured from the
		// boomerang's position at throw time.
		m_Distance = Vector3.Distance(transform.position, _enemyPos);

		// 発射角度を求める
		CalculatingBullet cal = new CalculatingBullet();
		// The aim is computed from the player's position rather than from the boomerang's spawn
		// point.
		var vectorA = cal.GetAim(_playerTransform.transform.position, _enemyPos);
		var bulletVelocity = cal.GetBulletVelocity(vectorA, _bulletSpeed);

		// 回転力を加える
		gameObject.GetComponent<Rigidbody>().AddTorque(0.0f, 400.0f, 0.0f);
		gameObject.GetComponent<Rigidbody>().velocity = bulletVelocity;

		m_ReturnBulletVelocity = -bulletVelocity;
		m_Timer = 0;
		m_OnCheckSnipeShot = true;
	}

	IEnumerator Throw(float dist, float width, Transform shotTransform, float time)
	{
		var boomerangRigidbody = this.gameObject.GetComponent<Rigidbody>();

		// ブーメランの投擲用オブジェクトの初期位置を取得しておく
		var pos = shotTransform.transform.position;

		// ブーメランの飛ぶ向きを考慮して姿勢を作る
		Quaternion q = Quaternion.FromToRotation (Vector3.forward, shotTransform.forward);

		var timer = 0.0f;
		boomerangRigidbody.AddTorque(0.0f, 400.0f, 0.0f);

		while( timer < time )
		{
			// t runs from -π/2 to 3π/2 over time seconds, which is one full turn of an ellipse.
			var t = (2.0f * Mathf.PI) * timer / time - Mathf.PI / 2.0f;
			var x = width * Mathf.Cos (t);
			var z = dist * Mathf.Sin (t);
			// Adding dist shifts the ellipse so it starts at the origin. For the normal throw the
			// offset is (0,0,0) at t = -π/2 and (width,0,dist) = (3,0,12) at t = 0. At t = π/2 it
			// reaches the far point (0,0,24) before coming back.
			var v = new Vector3 (x, 0.0f, z + dist);
			// q turns the forward-based path toward the shot direction, and pos was captured once
			// at the start, so the loop stays anchored where the throw began even if the shooter
			// moves.
			boomerangRigidbody.MovePosition( pos + q * v );
			timer += Time.deltaTime;
			yield return null;
		}
		 
		// Clearing motion and snapping back to pos means the pooled object carries no leftover
		// spin or speed when it is despawned.
		boomerangRigidbody.angularVelocity = Vector3.zero;
		boomerangRigidbody.velocity = Vector3.zero;
		boomerangRigidbody.rotation = Quaternion.identity;
		boomerangRigidbody.MovePosition(pos);

		GameObject.FindGameObjectWithTag("Player").SendMessage("CarryBackBoomerang", SendMessageOptions.DontRequireReceiver);
		PoolManager.Pools["Bullet"].Despawn(this.transform);
	}
}
