/*
 * Robot player that fires rocket punches, alternating right and left hands. OnEnable sets punch
 * speed and return time by level, makes the right hand fire first, and attaches a head and a punch
 * model to each hand. Each Fire removes the visible punch on the firing hand, plays that hand's
 * animation and spawns a pooled PlayerRoboBullet that carries speed, return time and hand. When
 * that bullet comes back, it sends SetRightPunch or SetLeftPunch to the object tagged "Player",
 * which rebuilds the hand's punch. The head sometimes spins, with a sound, when a punch is fired.
 */
using UnityEngine;

public class PlayerRobo : Player
{
	/// <summary>
	/// Public, but OnEnable overwrites it for levels 2 to 4; other levels keep the inspector value.
	/// </summary>
	public float m_BulletReturnTime;			// パンチの戻り時間
	public GameObject m_HeadPrefab;			// 頭部プレハブ
	public GameObject m_PunchPrefab;		// パンチロケットプレハブ
	public Transform m_HeadTransform;		// 頭部Transform
	public Transform m_RightTransform;		// 右手Transform
	public Transform m_LeftTransform;		// 左手Transform

	private GameObject m_HeadObj;			// 頭部Object
	private GameObject m_LeftPunchObj;		// 左パンチObject
	private GameObject m_RightPunchObj;		// 右パンチObject
	/// <summary>
	/// Which hand fires next. Fire flips it on every call, so shots go right, left, right.
	/// </summary>
	private bool m_OnRightShot;				// 右パンチフラグ
	private const bool CONST_RIGHT_PUNCH = true;	// 右手パンチ
	private const bool CONST_LEFT_PUNCH = false;	// 左手パンチ

	public AudioSource m_AudioSource;		// AudioSource

	/********************************************/
	/* 起動処理
	/********************************************/
	protected override void OnEnable()
	{
		// 基底クラスの起動処理をコール
		base.OnEnable();

		// レベルによって、速度と戻り時間を変更する
		switch(ApplicationController.playerLevel[ApplicationController.selectPlayerNo]){
		// Levels 2 to 4 raise speed and shorten the outward time. For example, level 4 gives speed
		// 50 for 0.5 s, so a punch travels about 25 units before it turns. Level 1 or any other
		// value keeps the inspector values.
		case 2:
			bulletSpeed = 26f;
			m_BulletReturnTime = 1f;
			break;
		case 3:
			bulletSpeed = 30f;
			m_BulletReturnTime = 0.8f;
			break;
		case 4:
			bulletSpeed = 50f;
			m_BulletReturnTime = 0.5f;
			break;
		default:
			break;
		}

		// 攻撃ボタンを押した時、最初に飛ばすパンチは、右パンチ
		m_OnRightShot = CONST_RIGHT_PUNCH;

		// 頭部を配置する
		if(m_HeadObj == null) m_HeadObj = (GameObject)Instantiate(m_HeadPrefab);
		// The head is created only once and reused when the component is enabled again. It is
		// still re-parented and reset to the head transform each time.
		m_HeadObj.transform.parent = m_HeadTransform;
		m_HeadObj.transform.localPosition = new Vector3(0, 0, 0);
		m_HeadObj.transform.rotation = Quaternion.Euler(0, 0, 0);

		// 右手に、パンチを配置する
		SetRightPunch();
		// 左手に、パンチを配置する
		SetLeftPunch();
	}

	/********************************************/
	/* 右手にパンチを設定
	/********************************************/
	private void SetRightPunch(){

		// The null check means a punch already on the hand is kept, so calling this on every
		// enable never adds a second one. PlayerRoboBullet also calls this method by name through
		// SendMessage with DontRequireReceiver, so renaming it would silently stop hands being
		// re-armed.
		if(m_RightPunchObj == null){
			m_RightPunchObj = (GameObject)Instantiate(m_PunchPrefab);
			m_RightPunchObj.transform.parent = m_RightTransform;
			m_RightPunchObj.transform.localPosition = new Vector3(0, 0, 0);
			// This sets a world rotation, so the punch faces world forward whatever the hand's
			// orientation.
			m_RightPunchObj.transform.rotation = Quaternion.Euler(0, 0, 0);
		}
	}

	/********************************************/
	/* 左手にパンチを設定
	/********************************************/
	private void SetLeftPunch(){

		if(m_LeftPunchObj == null){
			m_LeftPunchObj = (GameObject)Instantiate(m_PunchPrefab);
			m_LeftPunchObj.transform.parent = m_LeftTransform;
			m_LeftPunchObj.transform.localPosition = new Vector3(0, 0, 0);
			m_LeftPunchObj.transform.rotation = Quaternion.Euler(0, 0, 0);
		}
	}

	/********************************************/
	/* 攻撃実行（Playerから毎フレームコールされます）
	/********************************************/
	protected override void Fire()
	{
		// 右手から発射する場合
		if (m_OnRightShot) {

			// 右手フラグOFF
			m_OnRightShot = false;

			// 右手にパンチがついている場合
			if (m_RightPunchObj != null) {
				// パンチを消す
				Destroy (m_RightPunchObj);
			}

			// プレイヤーのアニメーション再生
			gameObject.GetComponent<Animation>().Stop();
			// Stop before Play restarts the clip even if the same clip is still running.
			gameObject.GetComponent<Animation>().Play("RightShot");

			// 右手の位置から発射
			NormalShot(m_RightTransform, CONST_RIGHT_PUNCH);

		} else {
			// 右手フラグON
			m_OnRightShot = true;

			// 左手にパンチがついている場合
			if (m_LeftPunchObj != null) {
				// パンチを消す
				Destroy (m_LeftPunchObj);
			}

			// プレイヤーのアニメーション再生
			gameObject.GetComponent<Animation>().Stop();
			// The left shot repeats the same sequence with the left transform and
			// CONST_LEFT_PUNCH. The bullet passes that flag back to re-arm the left hand.
			gameObject.GetComponent<Animation>().Play("LeftShot");

			// 左手の位置から発射
			NormalShot(m_LeftTransform, CONST_LEFT_PUNCH);

		}
	}

	/********************************************/
	/* ノーマルな攻撃を発射
	/********************************************/
	/// <param name="_shotTransform">発射Transform</param>
	/// <param name="_rightPunch">右手のパンチかを判定</param>
	private void NormalShot(Transform _shotTransform, bool _rightPunch){

		// 頭部を回転
		TurnHead();

		// 発射エフェクトを表示
		DispShotEffect(_shotTransform);

		// 弾のPrefab取得
		Transform prefab = PathologicalGames.PoolManager.Pools["Bullet"].prefabs["PlayerRoboPunchBullet"];
		// 弾の初期化
		bulletinstance = PathologicalGames.PoolManager.Pools["Bullet"].Spawn(prefab, _shotTransform.position, _shotTransform.rotation);
		// 弾にパラメーターをセット
		PlayerRoboBullet roboBullet = bulletinstance.GetComponent<PlayerRoboBullet>();
		// SetRoboInfo is what starts the bullet's outward timer, so a punch spawned without this
		// call would fly on and never turn back.
		roboBullet.SetRoboInfo(bulletSpeed, m_BulletReturnTime, _rightPunch);

		// Rigidbodyを取得
		Rigidbody bulletRigidbody = bulletinstance.GetComponent<Rigidbody>();
		// 弾を発射する力を与える
		bulletRigidbody.velocity = bulletSpeed * _shotTransform.forward;
	}

	/********************************************/
	/* 発射エフェクトを表示
	/********************************************/
	private void DispShotEffect(Transform _shotTransform){

		// エフェクトのPrefab取得
		Transform prefab = PathologicalGames.PoolManager.Pools["Effect"].prefabs["FX_GunSmoke"];

		// The smoke is offset 0.5 along world z, not along the hand's forward direction.
		Vector3 position = _shotTransform.position;
		position.z += 0.5f;

		// エフェクト表示
		PathologicalGames.PoolManager.Pools["Effect"].Spawn(prefab, position, Quaternion.identity);
	}

	/********************************************/
	/* 頭部を回転させる
	/********************************************/
	private void TurnHead(){
		// Random.Range with integers excludes the upper bound, so it returns 0, 1 or 2. The head
		// therefore turns on about one shot in three.
		int turnRandom = Random.Range(0,3);
		if(turnRandom == 0){
			m_AudioSource.Play();
			m_HeadObj.GetComponent<Animation>().Stop();
			m_HeadObj.GetComponent<Animation>().Play("TurnHead");
		}
	}

	/******************************/
	/* 向きからVector3を返す
	/******************************/
	private Vector3 GetSnipeBulletVelocity(float _direction, float _speed){
		
		CalculatingBullet calculatingBullet = new CalculatingBullet();
		
		return calculatingBullet.GetBulletVelocity(_direction, _speed);
	}
}
