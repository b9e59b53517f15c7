/*
 * Coin shop panel that slides in from the right and shows prices read from IAPController. It shows
 * either the double-coins buy button or a localized purchased badge. Button handlers only forward
 * purchase and restore requests by name to the object tagged IAPController. The OnPurchaseComplete
 * methods persist the charge flag and refresh coin displays and the badge. Closing runs a two-step
 * slide out, re-enables the title panel collider and destroys this object.
 */
using UnityEngine;

using UnityEngine.UI;

public class ShopBoard : MonoBehaviour {

	public GameObject m_BoardObj;
	public GameObject m_CloseButtonObj;
	public GameObject m_RestoreButtonObj;
	public GameObject m_DoubleCoinsButtonObj;
	public GameObject m_PurchasedImageObj;
	public Text m_Coin10PriceText;
	public Text m_Coin50PriceText;
	public Text m_Coin120PriceText;
	public Text m_DoubleCoinsPriceText;

	public GameObject m_PurchasedImageTextObj;
	public GameObject m_PurchasedImageLocalTextObj;
	public Text m_PurchasedImageLocalText;
	public GameObject m_RestoreButtonTextObj;
	public GameObject m_RestoreButtonLocalTextObj;
	public Text m_RestoreButtonLocalText;

	void OnEnable() {
		// Parked at x 800 with the close button hidden until the slide-in chain reaches
		// StartMoveBackComplete.
		m_BoardObj.transform.localPosition = new Vector3(800f, 0, 0);
		m_CloseButtonObj.SetActive(false);

		// Prices are the strings IAPController holds when the board opens. They are not refreshed
		// while the board stays open.
		m_Coin10PriceText.text = IAPController.priceCoin10;
		m_Coin50PriceText.text = IAPController.priceCoin50;
		m_Coin120PriceText.text = IAPController.priceCoin120;
		m_DoubleCoinsPriceText.text = IAPController.priceDoubleCoins;
		// Only the DOUBLE_COINS_OFF state offers the purchase. Any other value shows the purchased
		// badge instead.
		if (ApplicationController.doubleCoins == Const.DoubleCoins.DOUBLE_COINS_OFF) {
			m_DoubleCoinsButtonObj.SetActive(true);
			m_PurchasedImageObj.SetActive(false);
		}
		else {
			m_DoubleCoinsButtonObj.SetActive(false);
			SetPurchasedImage();
		}

		//リストアボタンは非アクティブに(不具合対策)
		m_RestoreButtonObj.SetActive(false);

		iTween.MoveTo(m_BoardObj, iTween.Hash("position",new Vector3(-20f, 0f, 0f),"time", 0.2f,"easeType", iTween.EaseType.easeOutBack,"isLocal",true,
		                                          "oncomplete","StartMoveComplete","oncompletetarget",this.gameObject));
	}
	
	void StartMoveComplete() {
		iTween.MoveTo(m_BoardObj, iTween.Hash("position",new Vector3(0f, 0f, 0f),"time", 0.1f,"easeType", iTween.EaseType.easeOutBack,"isLocal",true,
		                                          "oncomplete","StartMoveBackComplete","oncompletetarget",this.gameObject));
	}
	
	void StartMoveBackComplete() {
		m_CloseButtonObj.SetActive(true);
	}

	void SetPurchasedImage() {
		// Both badge texts are hidden first, then exactly one is shown: the local Text with a
		// literal for Japanese, Chinese or Korean, otherwise the prebuilt text. Unlike the other
		// boards, Japanese uses a literal here.
		m_PurchasedImageObj.SetActive(true);
		m_PurchasedImageTextObj.SetActive(false);
		m_PurchasedImageLocalTextObj.SetActive(false);
		if (ApplicationController.language == Const.Language.JAPANESE) {
			m_PurchasedImageLocalTextObj.SetActive(true);
			m_PurchasedImageLocalText.text = "購入済み";
		}
		else if (ApplicationController.language == Const.Language.CHINESE_SIMPLIFIED) {
			m_PurchasedImageLocalTextObj.SetActive(true);
			m_PurchasedImageLocalText.text = "已购买";
		}
		else if (ApplicationController.language == Const.Language.CHINESE_TRADITIONAL) {
			m_PurchasedImageLocalTextObj.SetActive(true);
			m_PurchasedImageLocalText.text = "已購買";
		}
		else if (ApplicationController.language == Const.Language.KOREAN) {
			m_PurchasedImageLocalTextObj.SetActive(true);
			m_PurchasedImageLocalText.text = "구입 한";  
		}
		else {
			m_PurchasedImageTextObj.SetActive(true);
		}
	}

	void SetLocalizeRestoreButton() {
		// Same pattern as SetPurchasedImage, applied to the restore button label.
		m_RestoreButtonTextObj.SetActive(false);
		m_RestoreButtonLocalTextObj.SetActive(false);
		if (ApplicationController.language == Const.Language.JAPANESE) {
			m_RestoreButtonLocalTextObj.SetActive(true);
			m_RestoreButtonLocalText.text = "購入の復元";
		}
		else if (ApplicationController.language == Const.Language.CHINESE_SIMPLIFIED) {
			m_RestoreButtonLocalTextObj.SetActive(true);
			m_RestoreButtonLocalText.text = "恢复购买";
		}
		else if (ApplicationController.language == Const.Language.CHINESE_TRADITIONAL) {
			m_RestoreButtonLocalTextObj.SetActive(true);
			m_RestoreButtonLocalText.text = "恢複購買";
		}
		else if (ApplicationController.language == Const.Language.KOREAN) {
			m_RestoreButtonLocalTextObj.SetActive(true);
			m_RestoreButtonLocalText.text = "구매를 복원"; 
		}
		else {
			m_RestoreButtonTextObj.SetActive(true);
		}
	}

	void OnPurchaseCompleteCoin() {
		SaveChargeOn();
		// Coin purchases update the top coin display. The result board is refreshed only when one
		// is found, so a purchase with it closed skips that step.
		GameObject.FindWithTag("GameController").SendMessage("DispCoinTop", ApplicationController.coinCount);
		//リザルト画面表示中の課金対応
		GameObject _result = GameObject.FindWithTag("ResultBoard");
		if (_result != null) {
			_result.SendMessage("DispTotalCoin");
		}
	}

	void OnPurchaseCompleteDoubleCoins() {
		SaveChargeOn();
		// Replaces the buy button with the badge at once, without reopening the board.
		m_DoubleCoinsButtonObj.SetActive(false);
		SetPurchasedImage();
	}

	void SaveChargeOn() {
		//課金したらチャージをデフォでONにしておく
		if (ApplicationController.chargeOn == Const.Charge.CHARGE_OFF) {
			ApplicationController.chargeOn = Const.Charge.CHARGE_ON;
			PlayerPrefs.SetInt(Const.PlayerPrefsKey.ChargeOn, ApplicationController.chargeOn);
			PlayerPrefs.Save();
		}
	}

	public void OnCoin10Button() {
		// Each buy button forwards a request by name to the object tagged IAPController. That
		// object must exist, because FindWithTag returns null otherwise.
		GameObject.FindWithTag("IAPController").SendMessage("BuyConsumableCoin10");
	}
	
	public void OnCoin50Button() {
		GameObject.FindWithTag("IAPController").SendMessage("BuyConsumableCoin50");
	}

	public void OnCoin120Button() {
		GameObject.FindWithTag("IAPController").SendMessage("BuyConsumableCoin120");
	}

	public void OnDoubleCoinsButton() {
		GameObject.FindWithTag("IAPController").SendMessage("BuyNonConsumable");
	}

	public void OnRestoreButton() {
		GameObject.FindWithTag("IAPController").SendMessage("RestorePurchases");
	}

	public void OnCloseButton() {
		m_CloseButtonObj.SetActive(false);
		// Same two-step close as the settings board: overshoot to -20 in 0.1 s, then out to 800 in
		// 0.2 s.
		iTween.MoveTo(m_BoardObj, iTween.Hash("position",new Vector3(-20f, 0f, 0f),"time",0.1f,"easeType", iTween.EaseType.easeOutBack,"isLocal",true,
		                                      "oncomplete","MoveCloseStartComplete","oncompletetarget",this.gameObject));
	}
	
	void MoveCloseStartComplete() {
		iTween.MoveTo(m_BoardObj, iTween.Hash("position",new Vector3(800f, 0f, 0f),"time",0.2f,"easeType", iTween.EaseType.easeOutBack,"isLocal",true,
		                                      "oncomplete","MoveCloseComplete","oncompletetarget",this.gameObject));
	}
	
	void MoveCloseComplete() {
		//タイトルパネルのコライダーを有効にする
		GameObject.FindWithTag("TitleController").SendMessage("SetPanelCollider", true);
		// Destroyed rather than deactivated, so a new instance is needed the next time the shop
		// opens.
		Destroy(this.gameObject);
	}
}
