/*
 * Throws a single pooled boomerang and keeps a display copy on the character's back while no
 * boomerang is out. OnEnable applies the level's bullet limits and makes sure the back copy
 * exists. Fire destroys that copy and launches the thrown one. When the bullet finishes its flight
 * it messages CarryBackBoomerang to the Player-tagged object, which puts the copy back.
 */
using PathologicalGames;
using UnityEngine;

public class PlayerBoomerang : Player
{
	public float m_OneWayTime;

	public Transform shotTransform;
	public Transform backTransform;
	public GameObject backBoomerangPrefb;
	GameObject backBoomerangObj;

	protected override void OnEnable()
	{
		base.OnEnable();

		// Levels 2 to 4 overwrite the limits; any other level keeps whatever values the fields
		// already had.
		switch (ApplicationController.playerLevel[ApplicationController.selectPlayerNo])
		{
			case 2:
				numberOfBulletsMax = 2;
				bulletSpeed = 30.0f;
				bulletInterval = 0.5f;
				break;

			case 3:
				numberOfBulletsMax = 3;
				bulletSpeed = 30.0f;
				bulletInterval = 0.5f;
				break;

			case 4:
				numberOfBulletsMax = 5;
				bulletSpeed = 30.0f;
				bulletInterval = 0.3f;
				break;

			default:
				break;
		}

		CarryBackBoomerang();
	}

	void CarryBackBoomerang()
	{
		// The null check stops repeated calls, from OnEnable and from returning bullets, from
		// stacking several copies.
		if (backBoomerangObj == null)
		{
			backBoomerangObj = Instantiate(backBoomerangPrefb);
			backBoomerangObj.transform.parent = backTransform;
			backBoomerangObj.transform.localPosition = new Vector3(0, 0, 0);
			// The rotation is set in world space rather than relative to backTransform.
			backBoomerangObj.transform.rotation = Quaternion.Euler(180, 90, 90);
		}
	}

	protected override void Fire()
	{
		if (backBoomerangObj != null)
		{
			Destroy(backBoomerangObj);
		}

		gameObject.GetComponent<Animation>().Stop();
		gameObject.GetComponent<Animation>().Play("Shot");

		var prefab = PoolManager.Pools["Bullet"].prefabs["PlayerBoomerangBullet"];
		bulletinstance = PoolManager.Pools["Bullet"].Spawn(prefab, shotTransform.transform.position, shotTransform.transform.rotation);
		var bulletScript = bulletinstance.GetComponent<PlayerBoomerangBullet>();
		// The normal throw does not use bulletSpeed; its path comes entirely from the bullet's own
		// coroutine.
		bulletScript.NormalBoomerangThrow(shotTransform);
	}
}
