/*
 * Shows the selected player's level as stars and the coin price of the next level, and spends
 * coins to level the player up. Prices come from levelupCoinTable, indexed by the current level.
 * When coins fall short, the shop opens, but only if in-app purchasing has initialized.
 */
using UnityEngine;
using TMPro;

public class PowerUpButton : MonoBehaviour {

	public TextMeshProUGUI coinText;
	public GameObject coinImageObj;
	public GameObject starObj;
	
	int needCoin;

	private void OnEnable () {
		SelectPlayerDispStar selectPlayerDispStarScript = starObj.GetComponent<SelectPlayerDispStar> ();
		selectPlayerDispStarScript.DispStar (ApplicationController.playerLevel[ApplicationController.selectPlayerNo]);
		DispCoin ();
	}

	private void DispCoin () {
		// Below MAX_LEVEL the price for the current level is shown; at MAX_LEVEL the button
		// deactivates itself, so OnPowerUpButton cannot be pressed there.
		if (ApplicationController.playerLevel [ApplicationController.selectPlayerNo] < Const.Player.MAX_LEVEL) {
			needCoin = ApplicationController.levelupCoinTable [ApplicationController.playerLevel [ApplicationController.selectPlayerNo]];
			coinText.text = needCoin.ToString ();

			// Only levels 1 to 3 move the coin icon; other levels leave it where it was.
			switch (ApplicationController.playerLevel [ApplicationController.selectPlayerNo]) {
			case 1:
				coinImageObj.transform.localPosition = new Vector3 (-10, -3, 0);
				break;
			case 2:
				coinImageObj.transform.localPosition = new Vector3 (-42, -3, 0);
				break;
			case 3:
				coinImageObj.transform.localPosition = new Vector3 (-50, -3, 0);
				break;
			}
		} else {//Lv５の場合はボタン消す
			gameObject.SetActive (false);
		}
	}

	public void OnPowerUpButton () {
		int needCoin = ApplicationController.levelupCoinTable [ApplicationController.playerLevel [ApplicationController.selectPlayerNo]];
		if (needCoin <= ApplicationController.coinCount) {//所持コインが必要コイン数を超えていりれば
			//プレイヤーのレベル上昇、コイン消費あり
			ApplicationController.coinCount -= needCoin;
			PlayerPrefs.SetInt (Const.PlayerPrefsKey.CoinCount, ApplicationController.coinCount);

			//トップボードのコイン表示を変える			
			GameObject.FindWithTag ("GameController").SendMessage ("DispCoinTop", ApplicationController.coinCount);

			//ResultBoardオブジェクト探して存在するならば、コイン表示を変えるメソッドを呼ぶ
			GameObject resultBoardObj = GameObject.FindWithTag ("ResultBoard");
			if (resultBoardObj != null) {
				resultBoardObj.SendMessage ("DispTotalCoin");
			}

			// The level rises after the coin update, so GetStar and DispCoin below see the new
			// level, and DispCoin may hide the button.
			ApplicationController.playerLevel [ApplicationController.selectPlayerNo] ++;

			SavePlayerPrefs selectPlayerPrefs = new SavePlayerPrefs ();
			selectPlayerPrefs.PlayerLevel ();

			SelectPlayerDispStar selectPlayerDispStarScript = starObj.GetComponent<SelectPlayerDispStar> ();
			selectPlayerDispStarScript.GetStar (ApplicationController.playerLevel[ApplicationController.selectPlayerNo]);
		
			DispCoin ();

		} else if (IAPController.initStatus == Const.IAP.INIT_ON) {
			GameObject.FindWithTag ("TitleController").SendMessage ("DispShopBoard");
		}
	}
}
