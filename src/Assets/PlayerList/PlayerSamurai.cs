/*
 * Samurai player whose attacks alternate between a right and a left sword-slash animation. Both
 * launch a pooled PlayerSamuraiZangeki from swordTransform, moving along its forward direction.
 * OnEnable sets bullet count, speed and interval by level, and resets so the first attack is the
 * right slash.
 */
using UnityEngine;
public class PlayerSamurai : Player
{
	public Transform swordTransform;		// 剣の位置
	private bool onMigiGiri = true;			// 右斬り
	
	/********************************************/
	/* 起動処理
	/********************************************/
	protected override void OnEnable()
	{
		// 基底クラスの起動処理
		base.OnEnable ();

		// レベルによって、発射数と速度と間隔を変更する
		switch(ApplicationController.playerLevel[ApplicationController.selectPlayerNo]){
		// Level table: for example, level 3 gives 3 bullets at speed 26 with a 0.3 s interval.
		// Level 1 or any other value keeps the existing values.
		case 2:
			numberOfBulletsMax = 2;
			bulletSpeed = 26f;
			bulletInterval = 0.5f;
			break;
		case 3:
			numberOfBulletsMax = 3;
			bulletSpeed = 26f;
			bulletInterval = 0.3f;
			break;
		case 4:
			numberOfBulletsMax = 4;
			bulletSpeed = 26f;
			bulletInterval = 0.3f;
			break;
		default:
			break;
		}

		// Reset on every enable so the first slash after activation is always the right one.
		onMigiGiri = true;
	}

	/********************************************/
	/* 攻撃（Playerから毎フレームコールされます）
	/********************************************/
	protected override void Fire()
	{
		// 右斬りの場合
		if (onMigiGiri) {
			// Toggled before spawning. The two branches differ only in the animation clip; both
			// launch from the same sword transform.
			onMigiGiri = false;

			gameObject.GetComponent<Animation>().Stop();
			gameObject.GetComponent<Animation>().Play("MigiGiri");

			// Pools and prefabs are looked up by name, so the "Bullet" pool must contain a prefab
			// registered as "PlayerSamuraiZangeki".
			Transform prefab = PathologicalGames.PoolManager.Pools["Bullet"].prefabs["PlayerSamuraiZangeki"];
			// 弾の初期化
			bulletinstance = PathologicalGames.PoolManager.Pools["Bullet"].Spawn(prefab, swordTransform.transform.position, swordTransform.transform.rotation);
			// Rigidbodyを取得
			Rigidbody bulletRigidbody = bulletinstance.GetComponent<Rigidbody>();
			// 弾を発射する力を与える
			bulletRigidbody.velocity = bulletSpeed * swordTransform.forward;
		} else {
			onMigiGiri = true;

			gameObject.GetComponent<Animation>().Stop();
			gameObject.GetComponent<Animation>().Play("HidariGiri");

			Transform prefab = PathologicalGames.PoolManager.Pools["Bullet"].prefabs["PlayerSamuraiZangeki"];
			// 弾の初期化
			bulletinstance = PathologicalGames.PoolManager.Pools["Bullet"].Spawn(prefab, swordTransform.transform.position, swordTransform.transform.rotation);
			// Rigidbodyを取得
			Rigidbody bulletRigidbody = bulletinstance.GetComponent<Rigidbody>();
			// 弾を発射する力を与える
			bulletRigidbody.velocity = bulletSpeed * swordTransform.forward;
		}
	}
}
