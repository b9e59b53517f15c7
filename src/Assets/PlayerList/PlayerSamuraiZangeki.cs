/*
 * Slash projectile that sorts trigger hits by tag. Helpers and item boxes go to the Bullet base
 * handlers, while enemies get this class's own damage. Its HitBulletProc does not call the base
 * version, so an enemy hit only runs EnemyHealth.TakeDamage.
 */
using UnityEngine;

public class PlayerSamuraiZangeki : Bullet
{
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
	/* 基底クラスのバレットがヒットした時の処理
	/********************************************/
	/// <param name="_other">衝突した敵オブジェクト</param>
	protected override void HitBulletProc(Collider _other){

		// Objects tagged "Enemy" or "PoolEnemy" must carry EnemyHealth. The result of TakeDamage
		// is not used.
		EnemyHealth enemyHealth = _other.GetComponent<EnemyHealth>();
		enemyHealth.TakeDamage(bulletDamage);
	}
}
