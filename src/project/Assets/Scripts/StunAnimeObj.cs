/*
 * Circles three star objects around this object's local origin in the horizontal plane. Each frame
 * it sets their positions on a 0.15 radius at 2 radians per second, about 3.14 seconds per turn.
 */
using UnityEngine;

public class StunAnimeObj : MonoBehaviour {

	public GameObject m_Star1Obj;
	public GameObject m_Star2Obj;
	public GameObject m_Star3Obj;

	void  FixedUpdate () {
		float star1x = Mathf.Sin(Time.time * 2) * 0.15f;
		float star1z = Mathf.Cos(Time.time * 2) * 0.15f;
		m_Star1Obj.transform.localPosition = new Vector3 (star1x, 0, star1z);

		// The phase offsets of 2 and 4 radians keep the stars spread around the circle.
		float star2x = Mathf.Sin(Time.time * 2 + 2) * 0.15f;
		float star2z = Mathf.Cos(Time.time * 2 + 2) * 0.15f;
		m_Star2Obj.transform.localPosition = new Vector3 (star2x, 0, star2z);

		float star3x = Mathf.Sin(Time.time * 2 + 4) * 0.15f;
		float star3z = Mathf.Cos(Time.time * 2 + 4) * 0.15f;
		m_Star3Obj.transform.localPosition = new Vector3 (star3x, 0, star3z);
	}
}
