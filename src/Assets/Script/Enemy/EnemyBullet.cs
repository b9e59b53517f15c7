/*
 * Enemy projectile from the "Bullet" pool: each spawn schedules its despawn after bulletLifeTime
 * seconds. Touching a "Player" collider stuns that player and despawns the bullet at once, unless
 * it was shot down and retagged DeadEnemy.
 */
using UnityEngine;
using PathologicalGames;

public class EnemyBullet : MonoBehaviour
{
	//＝＝public変数＝＝＝＝＝＝＝＝
	// 弾の寿命（秒）
	public float bulletLifeTime = 5f;

	#region 準備処理
	/// <summary>
	/// スポーン時：寿命で消える（速度は発射側が決める）
	/// </summary>
	protected virtual void OnSpawned()
	{
		PoolManager.Pools["Bullet"].Despawn(transform, bulletLifeTime);
	}
	#endregion

	#region 当たり判定
	/// <summary>
	/// プレイヤーに当たったらスタンさせて消える
	/// </summary>
	protected virtual void OnTriggerEnter(Collider other)
	{
		// 撃ち落とされた弾（DeadEnemy）は当たらない
		if (gameObject.tag == "DeadEnemy")
			return;

		if (other.gameObject.tag == "Player")
		{
			other.GetComponent<Player>().Stun();
			PoolManager.Pools["Bullet"].Despawn(transform);
		}
	}
	#endregion
}
