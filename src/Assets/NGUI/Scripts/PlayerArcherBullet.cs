/*
 * When a player arrow hits, it deals bulletDamage through EnemyHealth. If the hit kills, a
 * stuck-arrow object is left on the target and this bullet goes back to the Bullet pool.
 */
using UnityEngine;

public class PlayerArcherBullet : Bullet {
	public GameObject m_StabBulletPrfab;

	protected override void HitBulletProc(Collider _other) {
		base.HitBulletProc(_other);

		EnemyHealth enemy = _other.GetComponent<EnemyHealth> ();
		bool dead = enemy.TakeDamage (bulletDamage);

		if (dead) {
			StabArrow(_other);
			PathologicalGames.PoolManager.Pools ["Bullet"].Despawn (this.transform);
		}
	}

	/// <summary>
	/// 矢刺さり表示処理
	/// </summary>
	private void StabArrow(Collider _other) {
		GameObject arrow = Instantiate(m_StabBulletPrfab) as GameObject;
		arrow.transform.position = _other.transform.position;
		arrow.transform.rotation = this.gameObject.transform.rotation;
		// The arrow is parented after its world position is set, so it follows the enemy. The
		// offsets below are in the enemy's local space: 0.1 for the named clone and 0.8 for
		// others.
		arrow.transform.parent = _other.transform;
		if(_other.gameObject.name == "zombieKoumori(Clone)") {
			Vector3 sPos = arrow.transform.localPosition;
			sPos.y += 0.1f;
			arrow.transform.localPosition = sPos;
		}
		else {
			Vector3 sPos = arrow.transform.localPosition;
			sPos.y += 0.8f;
			arrow.transform.localPosition = sPos;
		}

	}
}
