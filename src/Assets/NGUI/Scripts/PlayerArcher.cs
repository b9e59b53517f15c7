/*
 * Archer version of the player. On enable it takes its bullet count, speed and interval from the
 * selected player's level. It shows an arrow held at shotTransform, which Fire removes; Update
 * brings it back once the cooldown restores onShot. Fire spawns a pooled bullet that moves along
 * shotTransform.forward.
 */
using UnityEngine;

public class PlayerArcher : Player { // 攻撃タイプ

	public Transform shotTransform;	// 発射位置
	public GameObject handArrowPrefab;	// 手持ち矢プレハブ
	private GameObject handArrowObj;
	private bool onHandSpear;		// 手持ち矢有無

	protected override void OnEnable() {
		base.OnEnable();
		// Levels 2 to 4 override the values; any other level keeps the values set on the
		// component.
		switch(ApplicationController.playerLevel[ApplicationController.selectPlayerNo]) {
		case 2:
			numberOfBulletsMax = 3;
			bulletSpeed = 26.0f;
			bulletInterval = 0.3f;
			break;
		case 3:
			numberOfBulletsMax = 4;
			bulletSpeed = 26.0f;
			bulletInterval = 0.3f;
			break;
		case 4:
			numberOfBulletsMax = 8;
			bulletSpeed = 26.0f;
			bulletInterval = 0.15f;
			break;
		default:
			break;
		}

		HoldHandArrow();
	}

	private void HoldHandArrow() {
		onHandSpear = true;
		// After Destroy in Fire, Unity's null check sees the object as null, so a fresh arrow is
		// made here.
		if(handArrowObj == null) {
			handArrowObj = Instantiate(handArrowPrefab) as GameObject;
			handArrowObj.transform.parent = shotTransform;
			handArrowObj.transform.localPosition = new Vector3(0, 0, 0);
			handArrowObj.transform.rotation = this.transform.rotation;
		}
	}
	
	/// <summary>
	/// 更新
	/// </summary>
	protected override void Update () {
		base.Update();

		if(!onHandSpear && onShot) {
			HoldHandArrow();
		}
	}

	/// <summary>
	/// 射出
	/// </summary>
	protected override void Fire() {
		if (handArrowObj != null) {
			Destroy (handArrowObj);
		}
		onHandSpear = false;

		// Stopping first makes the Shot animation restart from its beginning on quick repeat
		// shots.
		gameObject.GetComponent<Animation> ().Stop ();
		gameObject.GetComponent<Animation> ().Play("Shot");

		Transform shot = PathologicalGames.PoolManager.Pools["Bullet"].prefabs["PlayerArcherBullet"];
		bulletinstance = PathologicalGames.PoolManager.Pools["Bullet"].Spawn (
			shot, shotTransform.transform.position, shotTransform.transform.rotation);
		bulletinstance.GetComponent<Rigidbody> ().velocity = bulletSpeed * shotTransform.forward;
	}
}
