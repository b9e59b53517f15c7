/*
 * Enemy that walks sideways from its spawn side, stopping after every m_ShotTime seconds of
 * walking to fire a volley of four shots that alternate between its right and left guns, then
 * walking on. Base OnSpawned and FixedUpdate are not called; this class does its own reset,
 * movement and shooting. Once past x of ±10 it sends "RunawayEnemy" to the game controller and
 * despawns.
 */
using UnityEngine;


public class EnemyZombieGunman : Enemy
{
	public Transform rightGunTransform;
	public Transform leftGunTransform;
	public float m_ShotTime = 2;
	public float m_BulletSpeed = 10f;
	private float m_Timer;
	// 移動値（補正値）
	private float m_ProcMoveValue;
	// 射撃フラグ
	private bool m_OnAttack;
	// 右銃フラグ
	private bool m_OnRightGun;

	// 攻撃タイマー
	private float m_AttackTimer;
	// 攻撃インターバル時間
	private float m_AttackIntervalTime;
	// 攻撃テーブルインデックス
	private int m_AttackTableIndex;
	// 攻撃間隔テーブル
	private float[] m_AttackTimeTable = new float [] {
		0.4f, 0.8f, 1.2f, 1.6f
	};


	protected override void OnSpawned ()
	{
		gameObject.transform.tag = "Enemy";
		m_OnDead = false;
		m_OnMoveRight = false;
		m_OnMoveLeft = false;
		m_OnArrivalBoader = false;
		gameObject.GetComponent<Animation>().Play("walk");
		// MoveActionProc subtracts this value, so an enemy spawned at positive x walks toward -x,
		// and one at zero or negative x walks toward +x.
		if (gameObject.transform.position.x > 0) {
			m_ProcMoveValue = m_MoveValue;
		}
		else {
			m_ProcMoveValue = m_MoveValue * -1;
		}
		m_Timer = 0f;
		m_OnAttack = false;
		m_OnMove = true;

	}

	protected override void FixedUpdate ()
	{
		if (m_OnMove && !m_OnArrivalBoader) {
			m_Pos = transform.position;

			MoveActionProc ();

			m_Timer += Time.deltaTime;
			if (m_Timer >= m_ShotTime) {
				gameObject.GetComponent<Animation>().Stop();
				m_OnMove = false;
				m_AttackTableIndex = 0;
				m_AttackIntervalTime = m_AttackTimeTable [m_AttackTableIndex];
				m_AttackTimer = 0f;
				// Each volley starts with the right gun.
				m_OnRightGun = true;
				m_OnAttack = true;
			}

		}

		if (m_OnAttack) {

			AttackProc ();
		}

		// This check runs every physics step, whatever the movement or attack state.
		if (gameObject.transform.position.x > 10 || gameObject.transform.position.x < -10) {
			GameObject gameCon = GameObject.FindWithTag ("GameController").gameObject;
			gameCon.SendMessage ("RunawayEnemy");
			PathologicalGames.PoolManager.Pools ["Enemy"].Despawn (transform);
		}

	}

	protected override void MoveActionProc ()
	{
		m_Pos.x -= m_ProcMoveValue;

		transform.position = m_Pos;
	}
	// 射撃
	private void AttackProc ()
	{

		// m_AttackTimer is not reset per shot, so the table gives times measured from the start of
		// the volley: shots at 0.4, 0.8, 1.2 and 1.6 s, fired right, left, right, left.
		m_AttackTimer += Time.deltaTime;
		if (m_AttackTimer >= m_AttackIntervalTime) {
			ShotBullet ();

			if (m_AttackTableIndex < m_AttackTimeTable.Length - 1) {
				m_AttackTableIndex++;
				m_AttackIntervalTime = m_AttackTimeTable [m_AttackTableIndex];
			}
			else {
				m_OnAttack = false;
				gameObject.GetComponent<Animation>().Play("walk");
				// Restarting m_Timer makes the next volley wait a full m_ShotTime of walking.
				m_Timer = 0f;
				m_OnMove = true;
			}
		}
	}

	
	private void ShotBullet ()
	{
		if (m_OnRightGun) {
			m_OnRightGun = false;
			gameObject.GetComponent<Animation>().Play("RightShot");
			NormalShot (rightGunTransform);


		}
		else {
			m_OnRightGun = true;
			gameObject.GetComponent<Animation>().Play("LeftShot");
			NormalShot (leftGunTransform);

		}
	}
	
	private void NormalShot (Transform _shotTransform)
	{
		Transform effectPrefab = PathologicalGames.PoolManager.Pools ["Effect"].prefabs ["FX_GunSmoke"];
		PathologicalGames.PoolManager.Pools ["Effect"].Spawn (effectPrefab, _shotTransform.position, Quaternion.identity);
		
		Transform bulletPrefab = PathologicalGames.PoolManager.Pools ["Bullet"].prefabs ["ZombieBullet"];
		Transform bullet = PathologicalGames.PoolManager.Pools ["Bullet"].Spawn (bulletPrefab, _shotTransform.position, _shotTransform.rotation);
		bullet.GetComponent<Rigidbody> ().velocity = m_BulletSpeed * _shotTransform.forward;
	}

}
