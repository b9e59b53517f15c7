/*
 * Pooled rocket-punch projectile with an outward leg and a return leg. SetRoboInfo, called by the
 * robot after spawning, stores speed, outward time and hand, and starts the timer. Update turns
 * the punch around when time is up, steers it toward the player's x, and when its z reaches the
 * player's, tells the player which hand to re-arm and despawns itself. While it flies, hits on
 * enemies, helpers and item boxes go through the Bullet handlers.
 */
using UnityEngine;

public class PlayerRoboBullet : Bullet
{
	private float m_BulletSpeed;		// 弾のスピード
	private float m_ReturnPunchTime;	// パンチが戻ってくるまでの時間
	private bool m_RightPunch;			// 右手のパンチを判定
	private bool m_OnAttack;			// 攻撃状態かを判定
	private float m_Timer;				// 発射からの時間
	private GameObject m_PlayerObj;		// Playerオブジェクト
	private bool m_OnReturnPunch;		// 戻り状態を判定

	/********************************************/
	/* 弾の初期化
	/********************************************/
	protected override void OnSpawned()
	{
		// レベル３以上の場合
		if (ApplicationController.playerLevel[ApplicationController.selectPlayerNo] >= 3) {
			// Level 3 and up sets damage to 3. At lower levels bulletDamage keeps the value it
			// already had.
			bulletDamage = 3f;
		}
		// Playerを探して格納
		m_PlayerObj = GameObject.FindWithTag("Player");
		// Pooled instances are reused, so the timer and both phase flags are reset here. The
		// outward phase starts only when SetRoboInfo is called. The turn happens on the first
		// frame where elapsed time reaches the return time, for example 0.8 s at level 3.
		m_Timer = 0f;
		m_OnAttack = false;
		m_OnReturnPunch = false;
	}

	/*****************************************/
	/* 当たり判定
	/*****************************************/
	protected override void OnTriggerEnter(Collider other){

		// 衝突したオブジェクトが敵 OR PoolEnemyの場合
		if (other.gameObject.tag == "Enemy" || other.gameObject.tag == "PoolEnemy") {

			// 敵のダメージ処理
			HitBulletProc(other);
		}

		// 衝突したオブジェクトが味方の場合
		if (other.gameObject.tag == "Helpman") {

			// 味方のヘルプメッセージ表示処理
			HitHelpman(other);
		}

		// 衝突したオブジェクトがボックスの場合
		if (other.gameObject.tag == "ItemBox") {
			
			// ボックスのアイテム表示
			HitItemBox(other);
		}
	}

	/********************************************/
	/* 更新
	/********************************************/
	private void Update()
	{
		// 攻撃中の場合
		if (m_OnAttack) {

			// 時間をカウント
			m_Timer += Time.deltaTime;
			// 戻る時間を超えた場合
			if (m_ReturnPunchTime <= m_Timer) {
				// 攻撃状態OFF
				m_OnAttack = false;

				// 戻り処理関数コール
				ReturnPunch();
			}
		}
		// 戻り状態の場合
		if(m_OnReturnPunch){

			// プレイヤーとX位置が異なる場合は寄せながら戻る
			if(transform.localPosition.x > m_PlayerObj.transform.localPosition.x){
				// On the return leg, ReturnPunch sets velocity straight along world -z at the
				// launch speed. This block only moves x toward the player's at 10 units per
				// second; for example, a punch 2 units to the right lines up in 0.2 s.
				Vector3 temp = transform.localPosition;
				temp.x -= Time.deltaTime * 10;
				transform.localPosition = temp;
			}
			// The two checks are separate, so a step can pass the player's x by up to one frame's
			// movement and be corrected on the next frame. Arrival is then judged on z alone.
			if(transform.localPosition.x < m_PlayerObj.transform.localPosition.x){
				Vector3 temp = transform.localPosition;
				temp.x += Time.deltaTime * 10;
				transform.localPosition = temp;
			}

			// プレイヤーの元位置まで戻ったとき
			if(transform.localPosition.z <= m_PlayerObj.transform.localPosition.z){

				// 右手パンチの場合
				if(m_RightPunch){
					// プレイヤーに右手パンチが帰ってきたことを送る
					GameObject.FindGameObjectWithTag("Player").SendMessage("SetRightPunch", SendMessageOptions.DontRequireReceiver);
				} else {
					// プレイヤーに左手パンチが帰ってきたことを送る
					GameObject.FindGameObjectWithTag("Player").SendMessage("SetLeftPunch", SendMessageOptions.DontRequireReceiver);
				}

				// 弾を消す
				PathologicalGames.PoolManager.Pools["Bullet"].Despawn( transform );
			}
		}
	}

	/********************************************/
	/* 戻り処理
	/********************************************/
	private void ReturnPunch(){

		// 向きを変える
		transform.rotation = Quaternion.Euler(0, 180, 0);

		// Rigidbodyを取得
		Rigidbody bulletRigidbody = GetComponent<Rigidbody>();

		// プレイヤーの方向に戻す
		bulletRigidbody.velocity = m_BulletSpeed * transform.forward;

		// 戻り状態ON
		m_OnReturnPunch = true;
	}

	/******************************/
	/* 基底クラスのバレットがヒットした時の処理オーバーライド
	/******************************/
	/// <param name="_other">衝突した敵オブジェクト</param>
	protected override void HitBulletProc(Collider _other){

		// 基底クラスの処理実行
		base.HitBulletProc(_other);

		EnemyHealth enemyHealth = _other.GetComponent<EnemyHealth>();
		// The result of TakeDamage is not used here, unlike in PlayerSpearBullet, which despawns
		// on a kill.
		enemyHealth.TakeDamage(bulletDamage);
	}

	/********************************************/
	/* パンチのパラメーターをセットする
	/********************************************/
	public void SetRoboInfo(float _bulletSpeed, float _bulletReturnTime, bool _rightPunch){
		// The same speed is reused for the return leg, so the punch comes back as fast as it went
		// out.
		m_BulletSpeed = _bulletSpeed;
		m_ReturnPunchTime = _bulletReturnTime;
		// This flag decides whether SetRightPunch or SetLeftPunch is sent to the player when the
		// punch arrives back. Both are sent by name with DontRequireReceiver, so renaming those
		// PlayerRobo methods would fail with no error.
		m_RightPunch = _rightPunch;

		// 攻撃中を表す状態をONにする
		m_OnAttack = true;
	}
}
