/*
 * Pooled thrown-spear projectile. On spawn it runs the base setup and raises damage to 2 from
 * level 4 up. On an enemy hit it runs the base hit handling, then deals damage. Only when
 * TakeDamage reports a kill does it attach a stuck-spear model to the enemy and return itself to
 * the pool; otherwise it keeps flying.
 */
using UnityEngine;

public class PlayerSpearBullet : Bullet
{
	public GameObject m_StabBulletPrfab;	// 刺さった槍Prefab

	/*********************************/
	/* 初期化処理
	/*********************************/
	protected override void OnSpawned ()
	{
		// The base setup runs first, so the level check below sets the final bulletDamage.
		base.OnSpawned ();

		// レベル４の場合はダメージ2
		if (ApplicationController.playerLevel[ApplicationController.selectPlayerNo] >= 4) {
			// The test is at least 4, so any level above 4 also gets damage 2.
			bulletDamage = 2f;
		}
	}

	/********************************************/
	/* 基底クラスのバレットがヒットした時の処理
	/********************************************/
	/// <param name="_other">衝突した敵オブジェクト</param>
	protected override void HitBulletProc(Collider _other){

		// 基底クラスの処理実行
		base.HitBulletProc(_other);

		// 敵のヘルスを取得
		EnemyHealth enemyHealth = _other.GetComponent<EnemyHealth>();
		// ダメージを与え、敵を倒したかを判定
		bool deadEnemy = enemyHealth.TakeDamage(bulletDamage);

		// 判定結果がtrueの場合、刺さる槍を出す
		if (deadEnemy) {
			// The stuck spear is created before despawning, while this bullet's rotation is still
			// valid to copy.
			StabSpear(_other);

			// 弾を消す
			PathologicalGames.PoolManager.Pools["Bullet"].Despawn( transform );
		}
	}

	/*********************************/
	/* 刺さった槍を挿す処理
	/*********************************/
	/// <param name="_other">衝突した敵オブジェクト</param>
	private void StabSpear(Collider _other){

		// 槍のプレハブからゲームオブジェクトをインスタンス化
		GameObject collisionObj = (GameObject)Instantiate (m_StabBulletPrfab);

		// EnemyのPositionと同じにして、敵が持っている槍にする
		collisionObj.transform.position = _other.transform.position;
		// 向きも同じにする
		collisionObj.transform.rotation = gameObject.transform.rotation;
		// 敵の下に配置する
		collisionObj.transform.parent = _other.transform;

		// 敵の高さ毎に調整
		if (_other.gameObject.name == "zombieKoumori(Clone)") {
			// The world position is set before parenting, so the spear keeps that position and
			// this offset is in the enemy's local units. An instance named exactly
			// "zombieKoumori(Clone)" is raised 0.1. Any other enemy, including a renamed instance,
			// is raised 0.8.
			Vector3 temp = collisionObj.transform.localPosition;
			temp.y += 0.1f;
			collisionObj.transform.localPosition = temp;
		} else {
			Vector3 temp = collisionObj.transform.localPosition;
			temp.y += 0.8f;
			collisionObj.transform.localPosition = temp;
		}
	}
}
