/*
 * Enemy that halts twice on its approach, at z 33 and again at z 26, to fire a volley at the
 * player from its muzzle and then move on. The volley timer is not reset between shots, so the
 * table holds times measured from the start of the volley.
 */
using UnityEngine;

public class EnemyZombieDrone : Enemy
{
	// 弾速
	public float m_BulletSpeed;
	// 銃口Transform
	public Transform m_ShotTransform;
	// ドローンの攻撃間隔テーブル
	private float[] m_AttackTimeTable = new float [] {
		0f, 1f, 2f, 4f, 5f, 6f
	};
	// 初回攻撃完了フラグ
	private bool m_FinishFirstAttack;
	// 2回目攻撃完了フラグ
	private bool m_FinishSecondAttack;
	// 攻撃中
	private bool m_OnAttack;
	// 攻撃タイマー
	private float m_AttackTimer;
	// 攻撃インターバル時間
	private float m_AttackIntervalTime;
	// 攻撃テーブルインデックス
	private int m_AttackTableIndex;
	
	protected override void OnSpawned ()
	{
		base.OnSpawned ();
		m_FinishFirstAttack = false;
		m_FinishSecondAttack = false;
		m_OnAttack = false;
	}
	
	protected override void FixedUpdate ()
	{
		base.FixedUpdate ();
		if (m_OnArrivalBoader || m_OnDead)
			return;

		if (gameObject.transform.position.z <= 33 && !m_FinishFirstAttack) {
			m_FinishFirstAttack = true;
			m_OnMove = false;
			m_AttackTableIndex = 0;
			// The times are cumulative: shots fire at 0, 1, 2, 4, 5 and 6 s after the volley
			// starts, six in all, with the first on the first attack tick.
			m_AttackIntervalTime = m_AttackTimeTable [m_AttackTableIndex];
			m_AttackTimer = 0;
			m_OnAttack = true;
		}

		if (gameObject.transform.position.z <= 26 && !m_FinishSecondAttack) {
			m_FinishSecondAttack = true;
			m_OnMove = false;
			m_AttackTableIndex = 0;
			m_AttackIntervalTime = m_AttackTimeTable [m_AttackTableIndex];
			m_AttackTimer = 0;
			m_OnAttack = true;
		}

		if (m_OnAttack) {
			AttackProc ();
		}
	}

	// 攻撃処理
	private void AttackProc ()
	{
		GameObject attackTarget = GameObject.FindWithTag ("Player").gameObject;
		// Turning toward the player each tick aims the muzzle, whose forward direction gives the
		// bullet's direction.
		transform.LookAt (attackTarget.transform); 

		m_AttackTimer += Time.deltaTime;
		if (m_AttackTimer >= m_AttackIntervalTime) {
			Transform attackBullet = PathologicalGames.PoolManager.Pools["Bullet"].prefabs["ZombieBullet"];
			Transform bullet = PathologicalGames.PoolManager.Pools ["Bullet"].Spawn (attackBullet, m_ShotTransform.position, Quaternion.identity);
			bullet.GetComponent<Rigidbody> ().velocity = m_BulletSpeed * m_ShotTransform.forward;
			// After the sixth shot the volley ends and movement resumes.
			if (m_AttackTableIndex < m_AttackTimeTable.Length - 1) {
				m_AttackTableIndex++;
				m_AttackIntervalTime = m_AttackTimeTable [m_AttackTableIndex];
			}
			else {
				m_OnAttack = false;
				m_OnMove = true;
			}
		}
	}
}
