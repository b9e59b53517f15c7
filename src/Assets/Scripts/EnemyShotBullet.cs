/*
 * Fires one pooled "ZombieBullet" from a position toward the object tagged "Player".
 * CalculatingBullet turns the two positions into an aim, then turns the aim plus the speed into
 * the bullet's velocity.
 */
using UnityEngine;

public class EnemyShotBullet
{
	public void Shot (Vector3 _pos, float _bulletSpeed)
	{
		Transform bulletPrefab = PathologicalGames.PoolManager.Pools ["Bullet"].prefabs ["ZombieBullet"];
		Transform bullet = PathologicalGames.PoolManager.Pools ["Bullet"].Spawn (bulletPrefab, _pos, Quaternion.identity);
		
		GameObject player = GameObject.FindWithTag ("Player").gameObject;
		CalculatingBullet calcBullet = new CalculatingBullet ();
		float aim = calcBullet.GetAim (_pos, player.transform.position);
		Vector3 velocity = calcBullet.GetBulletVelocity (aim, _bulletSpeed);
		bullet.GetComponent<Rigidbody> ().velocity = velocity;
	}
}
