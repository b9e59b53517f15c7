/*
 * Moves a pooled enemy toward the fort along -z in fixed physics steps, sidestepping enemies ahead
 * of it within x ±6. OnTriggerStay sets a sidestep flag that the next FixedUpdate applies and then
 * clears, so sidestepping lasts only while overlaps keep being reported. Touching "Boader" damages
 * the fort and despawns the enemy; DeadEnemy only stops movement and animation.
 */
using UnityEngine;

public class Enemy : MonoBehaviour
{
	// 1ステップ(FixedUpdate)の移動量
	public float m_MoveValue = 0.05f;

	// 移動計算用
	protected Vector3 m_Pos;
	// 移動中
	protected bool m_OnMove;
	// 横よけ中（右・左）
	protected bool m_OnMoveRight;
	protected bool m_OnMoveLeft;
	// 死亡
	protected bool m_OnDead;
	// 砦に到着
	protected bool m_OnArrivalBoader;

	// 横よけできる範囲
	private const float MOVE_LIMIT_X = 6.0f;

	// スポーン時（PathologicalGames）
	protected virtual void OnSpawned ()
	{
		gameObject.transform.tag = "Enemy";
		m_OnDead = false;
		m_OnMoveRight = false;
		m_OnMoveLeft = false;
		m_OnArrivalBoader = false;
		m_OnMove = true;
	}

	protected virtual void FixedUpdate ()
	{
		if (m_OnMove && !m_OnArrivalBoader && !m_OnDead) {
			m_Pos = transform.position;

			// 前の敵をよける
			if (m_OnMoveRight) {
				// Clamped at the edge: from x 5.98, a 0.05 step gives 6, not 6.03.
				m_Pos.x = Mathf.Min (m_Pos.x + m_MoveValue, MOVE_LIMIT_X);
			}
			if (m_OnMoveLeft) {
				m_Pos.x = Mathf.Max (m_Pos.x - m_MoveValue, -MOVE_LIMIT_X);
			}

			// MoveActionProc writes m_Pos back, so the sidestep is applied together with the
			// forward step; an override must do the same.
			MoveActionProc ();
		}

		// 横よけは重なっている間(OnTriggerStay)だけ
		m_OnMoveRight = false;
		m_OnMoveLeft = false;
	}

	// 前進（-z）
	protected virtual void MoveActionProc ()
	{
		m_Pos.z -= m_MoveValue;
		transform.position = m_Pos;
	}

	// 砦に到着：砦にダメージを与えて消える
	protected virtual void ArrivalBoader ()
	{
		m_OnArrivalBoader = true;
		m_OnMove = false;

		// The DeadEnemy tag makes Bullet and the other enemies' OnTriggerStay ignore it.
		transform.tag = "DeadEnemy";
		Animation anim = gameObject.GetComponent<Animation> ();
		if (anim != null) {
			anim.Stop ();
		}

		GameObject.FindWithTag ("GameController").SendMessage ("DamageFortProc", transform.position);

		PathologicalGames.PoolManager.Pools ["Enemy"].Despawn (transform);
	}

	// プレイヤーに倒された（EnemyHealth.OnDeathから）
	public virtual void DeadEnemy ()
	{
		m_OnDead = true;
		m_OnMove = false;
		m_OnMoveRight = false;
		m_OnMoveLeft = false;
		Animation anim = gameObject.GetComponent<Animation> ();
		if (anim != null) {
			anim.Stop ();
		}
	}

	protected virtual void OnTriggerEnter (Collider _other)
	{
		if (_other.gameObject.tag == "Boader" && !m_OnArrivalBoader && !m_OnDead) {
			ArrivalBoader ();
		}
	}

	/// <summary>
	/// 前にいる敵と重なっている間、その敵と反対側へよける（x ±6 の中）
	/// </summary>
	protected virtual void OnTriggerStay (Collider _other)
	{
		if (_other.gameObject.tag != "Enemy" || m_OnDead || m_OnArrivalBoader)
			return;

		// 前(zが小さい)の敵だけよける
		Vector3 myPos = transform.position;
		Vector3 otherPos = _other.transform.position;
		if (otherPos.z >= myPos.z)
			return;

		// Moves away from the other's side: other at x 2 and self at 1 gives left, while equal x
		// gives right. At either edge it turns back inward.
		bool moveLeft = otherPos.x > myPos.x;
		// 端なら逆へ
		if (moveLeft && myPos.x <= -MOVE_LIMIT_X) {
			moveLeft = false;
		}
		else if (!moveLeft && myPos.x >= MOVE_LIMIT_X) {
			moveLeft = true;
		}
		m_OnMoveLeft = moveLeft;
		m_OnMoveRight = !moveLeft;
	}

	// 離れたら横よけ終了
	protected virtual void OnTriggerExit (Collider _other)
	{
		if (_other.gameObject.tag != "Enemy")
			return;

		m_OnMoveRight = false;
		m_OnMoveLeft = false;
	}
}
