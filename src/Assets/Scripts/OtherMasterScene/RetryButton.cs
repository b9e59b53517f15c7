/*
 * Button handler that sends GameStart to the object named GameplayController.
 */
using UnityEngine;

public class RetryButton : MonoBehaviour
{
		public void OnRetryButton ()
		{
				GameObject.Find ("GameplayController").SendMessage ("GameStart");
		}
}
