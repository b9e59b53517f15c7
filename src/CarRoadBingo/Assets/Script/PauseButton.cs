/*
 * Asks the object named GameplayController to run its PauseGame handler.
 */
using UnityEngine;

public class PauseButton : MonoBehaviour {

	public void OnPauseButton () {
		//ポーズゲームメソッド呼び出し
		GameObject.Find ("GameplayController").SendMessage ("PauseGame");
	}
}
