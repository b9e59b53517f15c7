/*
 * Shows the Unity Ads "video" placement and, whatever the result, sends AdmobCloseed to the object
 * tagged GameController.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class AdmobController : MonoBehaviour {

	// インタースティシャル広告を表示し、閉じたら結果表示へ
	public void ShowInterstitial () {
		ShowOptions options = new ShowOptions{ resultCallback = HandleShowResult };
		Advertisement.Show ("video", options);
	}

	private void HandleShowResult (ShowResult result) {
		GameObject.FindWithTag ("GameController").SendMessage ("AdmobCloseed");
	}
}
