/*
 * Enemy that carries an axe on its right arm and throws it once, 3 to 5 seconds after spawning.
 * The throw plays "Throw" then "Walk", destroys the held axe, and spawns a pooled "EnemyThrowAxe"
 * at arm position with height 1.5.
 */
using UnityEngine;

public class EnemyZombieAxe : Enemy
{
	public GameObject axePrefab;
	public Transform rightArmTransform;
	private GameObject axeObj;
	private bool onThrow;
	private float throwTime;
	private float timer;

	protected override void OnSpawned ()
	{
		base.OnSpawned ();

		gameObject.GetComponent<Animation>().Play("Walk");

		// The held axe is destroyed on the throw, and Unity's null check treats it as null
		// afterwards, so a respawned pooled instance builds a fresh one.
		if (axeObj == null) {
			axeObj = Instantiate(axePrefab) as GameObject;
			axeObj.transform.parent = rightArmTransform;
			axeObj.transform.localPosition = new Vector3(-0.07f, 0, 0.02f);
			axeObj.transform.localRotation = Quaternion.Euler(-270, -180, 0);
		}

		throwTime = Random.Range(3f, 5f);
		timer = 0;
		onThrow = true;

	}

	protected override void FixedUpdate ()
	{
		base.FixedUpdate ();
		if (m_OnArrivalBoader || m_OnDead)
			return;

		if (onThrow) {
			timer += Time.deltaTime;
			if (timer >= throwTime) {
				onThrow = false;
				gameObject.GetComponent<Animation>().Play("Throw");
				gameObject.GetComponent<Animation>().PlayQueued("Walk");
				Destroy(axeObj);
				Vector3 spawnPos = rightArmTransform.transform.position;
				spawnPos.y = 1.5f;
				Transform enemyPrefab = PathologicalGames.PoolManager.Pools ["Bullet"].prefabs ["EnemyThrowAxe"];
				PathologicalGames.PoolManager.Pools ["Bullet"].Spawn (enemyPrefab, spawnPos, Quaternion.Euler(-270, -180, 0));
			}
		}
	}

}
