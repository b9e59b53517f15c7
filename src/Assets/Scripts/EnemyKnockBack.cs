/*
 * Shifts its object along world z by the given distance.
 */
using UnityEngine;

public class EnemyKnockBack : MonoBehaviour
{

	public void KnockBack (float _distance)
	{
		Vector3 pos = gameObject.transform.position;
		pos.z += _distance;
		gameObject.transform.position = pos;
	}
}
