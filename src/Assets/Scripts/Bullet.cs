/*
 * Player bullet from the "Bullet" pool that despawns itself bulletLifeTime seconds after each
 * spawn and routes trigger contacts by tag. The base enemy hit only sends KnockBack, which the
 * target need not handle; subclasses override the virtual handlers to deal damage or remove the
 * bullet.
 */
using UnityEngine;
using PathologicalGames;

public class Bullet : MonoBehaviour
{
	// 弾のダメージ
	public float bulletDamage = 1f;
	// 弾の寿命（秒）
	public float bulletLifeTime = 2f;
	// 当たった敵を押し戻す距離（+z、0なら押し戻さない）
	public float knockBackDistance;

	// スポーン時（PathologicalGames）：寿命で消える
	protected virtual void OnSpawned ()
	{
		PoolManager.Pools ["Bullet"].Despawn (transform, bulletLifeTime);
	}

	protected virtual void OnTriggerEnter (Collider other)
	{
		// PoolEnemy marks shootable enemy bullets. A DeadEnemy tag matches no branch, so dying
		// targets are ignored.
		if (other.gameObject.tag == "Enemy" || other.gameObject.tag == "PoolEnemy") {
			HitBulletProc (other);
		}
		else if (other.gameObject.tag == "Helpman") {
			HitHelpman (other);
		}
		else if (other.gameObject.tag == "ItemBox") {
			HitItemBox (other);
		}
	}

	/// <summary>
	/// 敵に当たった時の共通処理：ノックバックだけ（ダメージと弾の消去はサブクラス）
	/// </summary>
	protected virtual void HitBulletProc (Collider _other)
	{
		_other.SendMessage ("KnockBack", knockBackDistance, SendMessageOptions.DontRequireReceiver);
	}

	// ヘルプマンに当たった（弾は消えない：戻ってくる弾もある）
	protected virtual void HitHelpman (Collider _other)
	{
		_other.GetComponent<Helpman> ().TakeDamage ();
	}

	// アイテムボックス（宝箱・弾箱）に当たった
	protected void HitItemBox (Collider _other)
	{
		_other.SendMessage ("TakeDamage", bulletDamage);
	}
}
