/*
 * Hides its own object three seconds after each enable; OnEnable resets the timer, so a reused
 * object starts counting again.
 */
using UnityEngine;

public class RoundText : MonoBehaviour
{ 
		private float m_Timer;

		private void OnEnable ()
		{
				m_Timer = 0f;
		}

		private void Update ()
		{
				m_Timer += Time.deltaTime;
				if (m_Timer >= 3) {
						gameObject.SetActive (false);
				}
		}
}
