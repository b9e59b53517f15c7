/*
 * A button handler that asks the GameController-tagged object to show the title.
 */
using UnityEngine;

public class GoTitleButton : MonoBehaviour {

	public void OnGoTitleButton(){
		GameObject.FindWithTag("GameController").SendMessage("DispTitleProc");
	}
  
}
