/*
 * Death sequence that blinks the renderer for one second, then spawns a pooled "zombieSplitRed" at
 * the same position and rotation and despawns this enemy, so it is replaced rather than just
 * removed.
 */
using UnityEngine;

public class EnemyHealthZombieSplit : EnemyHealth
{
	protected override void Update ()
	{
		if (onDeadAnime) {
			timer += Time.deltaTime;
			if (timer > nextTime) {
				enemyRenderer.enabled = !enemyRenderer.enabled;
				nextTime += 0.1f;			
			}
			if (timer >= 1) {
				onDeadAnime = false;

				Transform enemyPrefab = PathologicalGames.PoolManager.Pools ["Enemy"].prefabs ["zombieSplitRed"];
				PathologicalGames.PoolManager.Pools ["Enemy"].Spawn (enemyPrefab, transform.position, transform.rotation);
				PathologicalGames.PoolManager.Pools ["Enemy"].Despawn (transform);
			}
		}
	}
}
