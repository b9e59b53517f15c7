/*
 * After base spawn setup, fixes the enemy's height at 1.5 while keeping x and z.
 */
using UnityEngine;

public class EnemyKoumori : Enemy
{
	protected override void OnSpawned (){
		base.OnSpawned ();
		gameObject.transform.position = new Vector3 (gameObject.transform.position.x, 1.5f, gameObject.transform.position.z);
	}
}
