/*
 * Fires single pooled rifle bullets. OnEnable sets count, speed and interval from the selected
 * character's level. Fire restarts the Shot animation, shows muzzle smoke and launches a
 * PlayerRiflemanBullet at bulletSpeed along gunTransform's forward axis.
 */
using PathologicalGames;
using UnityEngine;

public class PlayerRifleman : Player
{
	public Transform gunTransform;
	
	protected override void OnEnable()
	{
		base.OnEnable();

		// Speed stays 26 across levels 2 to 4; each upgrade adds one bullet and lowers
		// bulletInterval, down to 4 bullets with interval 0.2 at level 4.
		switch (ApplicationController.playerLevel[ApplicationController.selectPlayerNo])
		{
			case 2:
				numberOfBulletsMax = 2;
				bulletSpeed = 26.0f;
				bulletInterval = 0.5f;
				break;

			case 3:
				numberOfBulletsMax = 3;
				bulletSpeed = 26.0f;
				bulletInterval = 0.3f;
				break;

			case 4:
				numberOfBulletsMax = 4;
				bulletSpeed = 26.0f;
				bulletInterval = 0.2f;
				break;

			default:
				break;
		}
    }

	protected override void Fire()
	{
		gameObject.GetComponent<Animation>().Stop();
		gameObject.GetComponent<Animation>().Play("Shot");
		GunEffectProc();

		var prefab = PoolManager.Pools["Bullet"].prefabs["PlayerRiflemanBullet"];
        bulletinstance = PoolManager.Pools["Bullet"].Spawn(prefab, gunTransform.transform.position, gunTransform.transform.rotation);
        bulletinstance.GetComponent<Rigidbody>().velocity = bulletSpeed * gunTransform.transform.forward;
    }

    /// <summary>
    /// 発砲エフェクトをプールから表示する
    /// </summary>
    void GunEffectProc()
	{
        var firePrefab = PoolManager.Pools["Effect"].prefabs["FX_GunSmoke"];
        PoolManager.Pools["Effect"].Spawn(firePrefab, gunTransform.transform.position, Quaternion.identity);
    }
}
