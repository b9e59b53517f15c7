/*
 * Throws three pooled shuriken per shot in a small fan. OnEnable sets count, speed and interval
 * from the selected character's level. Fire restarts the Shot animation, plays the throw sound and
 * launches a centre shuriken plus two angled ones. Only the centre shuriken is kept in
 * bulletinstance.
 */
using UnityEngine;
using PathologicalGames;

public class PlayerNinja : Player
{
	public Transform shotTransform;
    public AudioSource m_AudioSource;
	
	protected override void OnEnable()
	{
		base.OnEnable();

		// Levels outside 2 to 4 keep the existing values.
		switch (ApplicationController.playerLevel[ApplicationController.selectPlayerNo])
		{
			case 2:
				numberOfBulletsMax = 6;
				bulletSpeed = 18.0f;
				bulletInterval = 0.5f;
				break;

			case 3:
				numberOfBulletsMax = 9;
				bulletSpeed = 18.0f;
				bulletInterval = 0.3f;
				break;

			case 4:
				numberOfBulletsMax = 12;
				bulletSpeed = 24.0f;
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
        m_AudioSource.Play();

		var prefab = PoolManager.Pools["Bullet"].prefabs["PlayerNinjaShuriken"];
        bulletinstance = PoolManager.Pools["Bullet"].Spawn(prefab, shotTransform.transform.position, shotTransform.transform.rotation);
        var instanceRight = PoolManager.Pools["Bullet"].Spawn(prefab, shotTransform.transform.position, shotTransform.transform.rotation);
        var instanceLeft = PoolManager.Pools["Bullet"].Spawn(prefab, shotTransform.transform.position, shotTransform.transform.rotation);

        bulletinstance.GetComponent<Rigidbody>().velocity = bulletSpeed * shotTransform.transform.forward;
        // The side offsets are added before scaling by speed. With forward (0,0,1) and speed 18, a
        // side shuriken gets (∓5.4,0,18), which is about 16.7 degrees off centre and roughly 4
        // percent faster than the centre one.
        instanceRight.GetComponent<Rigidbody>().velocity = bulletSpeed * (shotTransform.transform.forward + new Vector3(-0.3f, 0, 0));
        instanceLeft.GetComponent<Rigidbody>().velocity = bulletSpeed * (shotTransform.transform.forward + new Vector3(0.3f, 0, 0));
    }
}
