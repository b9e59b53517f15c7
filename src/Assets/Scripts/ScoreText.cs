/*
 * Pooled score effect that despawns itself 0.5 s after spawning and goes back under the parent it
 * had when spawned.
 */
using UnityEngine;
using PathologicalGames;

public class ScoreText : MonoBehaviour {

	private Transform parentTransform;

	void OnSpawned() {
		parentTransform = transform.parent;
		PoolManager.Pools["Effect"].Despawn(transform, 0.5f);
	}

	void OnDespawned() {
		transform.SetParent(parentTransform, false);
	}

}
