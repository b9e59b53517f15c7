/*
 * A Helpman that, once its z reaches 24 or less, spawns a "zombieFake" enemy in its place and
 * despawns itself.
 */
using UnityEngine;
using PathologicalGames;

public class HelpmanFake : Helpman {
	// Update is called once per frame
	protected override void FixedUpdate () {
		base.FixedUpdate();

		if(this.transform.position.z <= 24.0){
			// generate zombie
			Transform enemyFake = PoolManager.Pools["Enemy"].prefabs["zombieFake"];
			PoolManager.Pools["Enemy"].Spawn(enemyFake, this.transform.position, this.transform.rotation);
			PoolManager.Pools["Enemy"].Despawn(this.transform);
		}
	}
}
