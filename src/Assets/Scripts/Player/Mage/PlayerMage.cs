/*
 * Casts pooled mage bullets. OnEnable sets count, speed and interval from the selected character's
 * level. Each Fire restarts the Shot animation, shows the cast effect and launches a
 * PlayerMageBullet along m_ShotTransform's forward axis at bulletSpeed.
 */
using PathologicalGames;
using UnityEngine;

public class PlayerMage : Player
{
	public Transform m_ShotTransform;

	protected override void OnEnable()
	{
		base.OnEnable();

		// Only levels 2 to 4 change the values; any other level keeps them as they were.
		switch (ApplicationController.playerLevel[ApplicationController.selectPlayerNo])
		{
			case 2:
				numberOfBulletsMax = 3;
				bulletSpeed = 18.0f;
				bulletInterval = 0.5f;
				break;

			case 3:
				numberOfBulletsMax = 6;
				bulletSpeed = 18.0f;
				bulletInterval = 0.3f;
				break;

			case 4:
				numberOfBulletsMax = 8;
				bulletSpeed = 22.0f;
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
		ShotEffectProc();
        var prefab = PoolManager.Pools["Bullet"].prefabs["PlayerMageBullet"];
        bulletinstance = PoolManager.Pools["Bullet"].Spawn(prefab, m_ShotTransform.transform.position, m_ShotTransform.transform.rotation);
        bulletinstance.GetComponent<Rigidbody>().velocity = bulletSpeed * m_ShotTransform.transform.forward;
    }

    /// <summary>
    /// 詠唱エフェクトをプールから表示する
    /// </summary>
    void ShotEffectProc()
	{
        var firePrefab = PoolManager.Pools["Effect"].prefabs["FX_CastSpell"];
        var firePos = m_ShotTransform.transform.position;
        // The effect sits one unit further along world z than the shot point, whichever way the
        // mage faces.
        firePos.z += 1;
        PoolManager.Pools["Effect"].Spawn(firePrefab, firePos, Quaternion.identity);
    }
}
