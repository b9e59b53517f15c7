/*
 * Fires pooled bullets alternately from the right and left gun. OnEnable sets bullet count, speed
 * and interval from the selected character's level. It also resets the alternation, so the first
 * shot after enabling comes from the right gun. Each Fire flips onRightGun, plays the matching
 * animation and calls NormalShot with that gun's transform.
 */
using UnityEngine;
using PathologicalGames;

public class PlayerGunman : Player
{
	public Transform rightGunTransform;
	public Transform leftGunTransform;

	bool onRightGun = true;

	protected override void OnEnable()
	{
		base.OnEnable();

		// Level 4 raises both count and speed, e.g. 12 bullets at 26 instead of 8 at 18 for level
		// 3; levels outside 2 to 4 keep the existing values.
		switch (ApplicationController.playerLevel[ApplicationController.selectPlayerNo])
		{
			case 2:
				numberOfBulletsMax = 4;
				bulletSpeed = 18.0f;
				bulletInterval = 0.3f;
				break;

			case 3:
				numberOfBulletsMax = 8;
				bulletSpeed = 18.0f;
				bulletInterval = 0.2f;
				break;

			case 4:
				numberOfBulletsMax = 12;
				bulletSpeed = 26.0f;
				bulletInterval = 0.1f;
				break;

			default:
				break;
		}

		onRightGun = true;
	}

    /// <summary>
    /// クリック可能な状態の時に通常の攻撃
    /// </summary>
    protected override void Fire()
	{
		if (onRightGun)
		{
			onRightGun = false;
			gameObject.GetComponent<Animation>().Play("RightShot");
			NormalShot(rightGunTransform);
		}else{
			onRightGun = true;
			gameObject.GetComponent<Animation>().Play("LeftShot");
			NormalShot(leftGunTransform);
		}
	}

	private void NormalShot(Transform _shotTransform)
	{
		//effect
		var firePrefab = PoolManager.Pools["Effect"].prefabs["FX_GunSmoke"];
		// The smoke is spawned at the muzzle with no rotation; only the bullet follows the gun's
		// orientation.
		PoolManager.Pools["Effect"].Spawn(firePrefab, _shotTransform.transform.position, Quaternion.identity);
		
		var prefab = PoolManager.Pools["Bullet"].prefabs["PlayerGunmanBullet"];
		bulletinstance = PoolManager.Pools["Bullet"].Spawn(prefab, _shotTransform.transform.position, _shotTransform.transform.rotation);
		bulletinstance.GetComponent<Rigidbody>().velocity = bulletSpeed * _shotTransform.transform.forward;
	}
}
