/*
 * Opens a fixed store web page through Application.OpenURL when the button is pressed.
 */
using UnityEngine;

public class AppButton : MonoBehaviour {

	public void OnAppButton(){
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=Sample+Games+Developer");
	}
}
