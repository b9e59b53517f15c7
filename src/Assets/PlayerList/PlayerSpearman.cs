/*
 * Spearman player that shows a spear in hand while it can attack. Fire removes the hand spear,
 * plays the throw animation and launches a pooled PlayerSpearBullet from shotTransform. Update
 * puts a new spear in the hand once the base class's onShot flag allows attacking again. OnEnable
 * sets bullet count, speed and interval by level and arms the hand.
 */
using UnityEngine;

public class PlayerSpearman : Player
{
	public Transform shotTransform;			// 発射位置
	public GameObject handSpearPrefab;		// 手に持っている槍

	private GameObject handSpearObj;		// 手に持っているオブジェクト
	/// <summary>
	/// Update checks this flag to decide whether to re-arm; the handSpearObj null check only
	/// prevents creating a second model.
	/// </summary>
	private bool onHandSpear = false;		// 手に槍があるかを判定

	/********************************************/
	/* 起動処理
	/********************************************/
	protected override void OnEnable ()
	{
		// 基底クラスの起動処理
		base.OnEnable ();

		// レベルによって、発射数と、速度と間隔を変更する
		switch(ApplicationController.playerLevel[ApplicationController.selectPlayerNo]){
		// Level table: for example, level 4 gives 8 shots at speed 26 with a 0.2 s interval. Level
		// 1 or any other value keeps the existing values.
		case 2:
			numberOfBulletsMax = 2;
			bulletSpeed = 26f;
			bulletInterval = 0.5f;
			break;
		case 3:
			numberOfBulletsMax = 4;
			bulletSpeed = 26f;
			bulletInterval = 0.3f;
			break;
		case 4:
			numberOfBulletsMax = 8;
			bulletSpeed = 26f;
			bulletInterval = 0.2f;
			break;
		default:
			break;
		}

		// 手に槍を配置する
		HoldHandSpear ();
	}

	/********************************************/
	/* 手に持っている槍を設定
	/********************************************/
	private void HoldHandSpear(){

		// 槍がある状態に設定する
		onHandSpear = true;

		// The spear model is created only when none exists, so repeated calls keep a single spear.
		if(handSpearObj == null){

			handSpearObj = (GameObject)Instantiate(handSpearPrefab);
			handSpearObj.transform.parent = shotTransform;
			handSpearObj.transform.localPosition = new Vector3 (0, 0, 0);

			// Copies the player's world rotation, so the spear faces the player's direction rather
			// than the hand's.
			handSpearObj.transform.rotation = this.transform.rotation;
		}
	}

	/********************************************/
	/* 更新
	/********************************************/
	protected override void Update ()
	{
		base.Update ();

		// 手に槍がない AND 攻撃可能な場合は、手に槍を持ってくる
		if(!onHandSpear && onShot ){
			// onShot comes from Player. The spear reappears on the first frame after a throw in
			// which attacking is allowed again.
			HoldHandSpear();
		}
	}

	/********************************************/
	/* 攻撃（Playerから毎フレームコールされます）
	/********************************************/
	protected override void Fire()
	{
		// 手に持っている槍を消す
		if(handSpearObj != null){
			// Destroy takes effect at the end of the frame, so the object still exists during the
			// rest of this frame.
			Destroy(handSpearObj);
		}

		// 槍がない状態に設定する
		onHandSpear = false;

		// Stop before Play restarts the throw clip on back-to-back shots.
		gameObject.GetComponent<Animation>().Stop();
		gameObject.GetComponent<Animation>().Play("Shot");

		// 弾のPrefab取得
		Transform prefab = PathologicalGames.PoolManager.Pools["Bullet"].prefabs["PlayerSpearBullet"];
		// 弾の初期化
		bulletinstance = PathologicalGames.PoolManager.Pools["Bullet"].Spawn(prefab, shotTransform.transform.position, shotTransform.transform.rotation);
		// Rigidbodyを取得
		Rigidbody bulletRigidbody = bulletinstance.GetComponent<Rigidbody>();
		// 弾を発射する力を与える
		bulletRigidbody.velocity = bulletSpeed * shotTransform.forward;
	}
}
