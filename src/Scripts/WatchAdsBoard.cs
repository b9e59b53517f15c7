/*
 * Rewarded-video offer: watching hides both buttons and shows the "rewardedVideo" placement. Only
 * a finished view asks GameplayController for coins, and EndAddCoins then closes the board. A
 * skipped or failed view, or the close button, closes it at once, notifying GameplayController and
 * destroying this object.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class WatchAdsBoard : MonoBehaviour {

	public GameObject m_WatchButtonObj;
	public GameObject m_CloseButtonObj;

	// 広告を見て +1000 コイン
	public void OnWatchButton () {
		m_WatchButtonObj.SetActive (false);
		m_CloseButtonObj.SetActive (false);
		ShowOptions options = new ShowOptions{ resultCallback = HandleShowResult };
		Advertisement.Show ("rewardedVideo", options);
	}

	private void HandleShowResult (ShowResult result) {
		if (result == ShowResult.Finished) {
			GameObject.FindWithTag ("GameController").SendMessage ("AddCoinsFromWatchAds");
		} else {
			CloseBoard ();
		}
	}

	// コイン加算終了 (GameplayController から)
	private void EndAddCoins () {
		CloseBoard ();
	}

	// 見ない
	public void OnCloseButton () {
		CloseBoard ();
	}

	private void CloseBoard () {
		GameObject.FindWithTag ("GameController").GetComponent<GameplayController> ().CloseWatchAdsBoard ();
		Destroy (gameObject);
	}
}
