/*
 * Death sequence for this enemy. Once onDeadAnime is set, Update blinks the renderer for one
 * second. It then spawns three pooled "zombielongmini" enemies pushed apart by physics forces and
 * fires three "ZombieBullet" shots fanned forward. Finally it despawns itself to the "Enemy" pool.
 */
using UnityEngine;

public class EnemyHealthZombieLong : EnemyHealth
{
	protected override void Update ()
	{
		if (onDeadAnime) {
			timer += Time.deltaTime;
			// nextTime moves 0.1 s later after each toggle, so visibility flips about every 0.1 s.
			if (timer > nextTime) {
				enemyRenderer.enabled = !enemyRenderer.enabled;
				nextTime += 0.1f;			
			}
			if (timer >= 1) {
				// Cleared first so the spawn block runs only once per death.
				onDeadAnime = false;
				
				Vector3 dropPos = transform.localPosition;
				// The minis appear at height 1.1 wherever this enemy stood.
				dropPos.y = 1.1f;
				Transform enemyPrefab = PathologicalGames.PoolManager.Pools ["Enemy"].prefabs ["zombielongmini"];
				Transform leftZombie = PathologicalGames.PoolManager.Pools ["Enemy"].Spawn (enemyPrefab, dropPos, transform.localRotation);
				Transform middleZombie = PathologicalGames.PoolManager.Pools ["Enemy"].Spawn (enemyPrefab, dropPos, transform.localRotation);
				Transform rightZombie = PathologicalGames.PoolManager.Pools ["Enemy"].Spawn (enemyPrefab, dropPos, transform.localRotation);
				// Each mini gets 400 upward plus a different horizontal push: straight +z for one,
				// and ±100 on x with 50 on z for the other two.
				leftZombie.GetComponent<Rigidbody> ().AddForce(new Vector3(0, 400, 100));
				middleZombie.GetComponent<Rigidbody> ().AddForce(new Vector3(-100, 400, 50));
				rightZombie.GetComponent<Rigidbody> ().AddForce(new Vector3(100, 400, 50));

				Transform bulletPrefab = PathologicalGames.PoolManager.Pools ["Bullet"].prefabs ["ZombieBullet"];
				Transform leftBullet = PathologicalGames.PoolManager.Pools ["Bullet"].Spawn (bulletPrefab, this.gameObject.transform.position, Quaternion.identity);
				Transform middleBullet = PathologicalGames.PoolManager.Pools ["Bullet"].Spawn (bulletPrefab, this.gameObject.transform.position, Quaternion.identity);
				Transform rightBullet = PathologicalGames.PoolManager.Pools ["Bullet"].Spawn (bulletPrefab, this.gameObject.transform.position, Quaternion.identity);

				leftBullet.GetComponent<Rigidbody> ().velocity = m_BulletSpeed * this.gameObject.transform.forward;

				// The offset is added to forward without normalizing. With forward (0,0,1) this
				// direction is (-0.3,0,1), length about 1.04, so the side bullets fly slightly
				// faster than the centre one.
				middleBullet.GetComponent<Rigidbody> ().velocity = 
					m_BulletSpeed * (this.gameObject.transform.forward + new Vector3 (-0.3f, 0, 0));

				rightBullet.GetComponent<Rigidbody> ().velocity = 
					m_BulletSpeed * (this.gameObject.transform.forward + new Vector3 (0.3f, 0, 0));

				PathologicalGames.PoolManager.Pools ["Enemy"].Despawn (transform);
			}
		}
	}

	public override void ShotReturnBullet ()
	{

	}
}
