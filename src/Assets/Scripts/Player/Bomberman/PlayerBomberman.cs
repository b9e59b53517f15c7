/*
 * Fires the bomberman's pooled gun bullet and, once an upgraded bullet has hit something, scatters
 * a ring of explosive bullets from the hit point. Fire plays the shot animation, spawns gun smoke
 * and launches a PlayerBombermanBullet along the gun's forward axis at bulletSpeed. That bullet
 * later sends the ExplosiveBullet message, with its own position, to the object tagged Player, and
 * that message is what triggers the burst. ExplosiveBullet reads the selected character's level
 * from ApplicationController.playerLevel to decide whether to fire at all and how many bullets to
 * spawn.
 */
using UnityEngine;
using PathologicalGames;

public class PlayerBomberman : Player
{
	public Transform m_GunTransform;
    // 爆弾強化の最大レベル
    const int MAX_PLAYER_LEVEL = 4;
	
	protected override void Fire()
	{
		// Stopping first rewinds the Shot clip, so each shot plays it from the start even if the
		// previous one is still running.
		gameObject.GetComponent<Animation>().Stop();
		gameObject.GetComponent<Animation>().Play("Shot");

		// effect
		var firePrefab = PoolManager.Pools["Effect"].prefabs["FX_GunSmoke"];
		PoolManager.Pools["Effect"].Spawn(firePrefab, m_GunTransform.transform.position, Quaternion.identity);

		var prefab = PoolManager.Pools["Bullet"].prefabs["PlayerBombermanBullet"];
		var instance = PoolManager.Pools["Bullet"].Spawn(prefab, m_GunTransform.transform.position, m_GunTransform.transform.rotation);
		// Velocity is set directly, so the bullet moves at exactly bulletSpeed along the gun's
		// forward direction from its first physics step.
		instance.GetComponent<Rigidbody>().velocity = bulletSpeed * m_GunTransform.transform.forward;
    }

    /// <summary>
    /// 爆弾敵に当たったら爆発する弾
    /// </summary>
	public void ExplosiveBullet(Vector3 _pos)
	{
		// 強化レベルが未達
		if (ApplicationController.playerLevel[ApplicationController.selectPlayerNo] < 3) return;

        var prefab = PoolManager.Pools["Bullet"].prefabs["PlayerBombermanExplosiveBullet"];

        var bulletPos = _pos;
        // The burst always starts one unit up, whatever the height of the hit, so every spread
        // bullet leaves from the same plane.
        bulletPos.y = 1;

        // Each bullet is pitched -5 degrees about X, tilting it slightly upward, and yawed 45
        // degrees off the axes; at speed 10 these four leave along the diagonals, e.g. yaw 45
        // gives roughly equal +X and +Z components.
        var instance1 = PoolManager.Pools["Bullet"].Spawn(prefab, bulletPos, Quaternion.Euler(-5, 45, 0));
        instance1.GetComponent<Rigidbody>().velocity = instance1.transform.forward * 10;

        var instance2 = PoolManager.Pools["Bullet"].Spawn(prefab, bulletPos, Quaternion.Euler(-5, 135, 0));
        instance2.GetComponent<Rigidbody>().velocity = instance2.transform.forward * 10;

        var instance3 = PoolManager.Pools["Bullet"].Spawn(prefab, bulletPos, Quaternion.Euler(-5, 225, 0));
        instance3.GetComponent<Rigidbody>().velocity = instance3.transform.forward * 10;

        var instance4 = PoolManager.Pools["Bullet"].Spawn(prefab, bulletPos, Quaternion.Euler(-5, 315, 0));
        instance4.GetComponent<Rigidbody>().velocity = instance4.transform.forward * 10;

        // 強化レベル4の場合は追加で弾を４個発射する
        if (ApplicationController.playerLevel[ApplicationController.selectPlayerNo] == MAX_PLAYER_LEVEL)
        {
            // At the maximum level these fill in yaw 0, 90, 180 and 270, so eight bullets leave 45
            // degrees apart.
            var instance5 = PoolManager.Pools["Bullet"].Spawn(prefab, bulletPos, Quaternion.Euler(-5, 0, 0));
            instance5.GetComponent<Rigidbody>().velocity = instance5.transform.forward * 10;

            var instance6 = PoolManager.Pools["Bullet"].Spawn(prefab, bulletPos, Quaternion.Euler(-5, 90, 0));
            instance6.GetComponent<Rigidbody>().velocity = instance6.transform.forward * 10;

            var instance7 = PoolManager.Pools["Bullet"].Spawn(prefab, bulletPos, Quaternion.Euler(-5, 180, 0));
            instance7.GetComponent<Rigidbody>().velocity = instance7.transform.forward * 10;

            var instance8 = PoolManager.Pools["Bullet"].Spawn(prefab, bulletPos, Quaternion.Euler(-5, 270, 0));
            instance8.GetComponent<Rigidbody>().velocity = instance8.transform.forward * 10;
        }
    }
}
