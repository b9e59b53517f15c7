/*
 * Sets up Unity IAP and handles purchases. InitializePurchasing registers three consumable coin
 * packs and one non-consumable double-coins product, each with one store id for both stores, then
 * starts initialization with this object as the listener. OnInitialized saves the controller and
 * extensions in static fields, fills the static price strings, and notifies the TitleController
 * object. Buy methods go through BuyProductID, which needs initialization first. ProcessPurchase
 * grants the reward, saves it to PlayerPrefs, and notifies the shop board if one exists.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Extension;

public class IAPController : MonoBehaviour,IStoreListener {
	/// <summary>
	/// These internal ids are matched again in OnInitialized and ProcessPurchase.
	/// </summary>
	private static string kProductIDConsumableCoin10 = "coin10";
	private static string kProductIDConsumableCoin50 = "coin50";
	private static string kProductIDConsumableCoin120 = "coin120";
	private static string kProductIDNonConsumable = "doublecoins";
	/// <summary>
	/// Store-specific ids, registered the same for the App Store and Google Play.
	/// </summary>
	private static string kProductNameConsumableCoin10 = "heroordead.coin10";
	private static string kProductNameConsumableCoin50 = "heroordead.coin50";
	private static string kProductNameConsumableCoin120 = "heroordead.coin120";
	private static string kProductNameNonConsumable = "heroordead.doublecoins";

	// アプリ内課金初期化ステータス
	public static int initStatus;

	// 商品情報
	public static string priceCoin10;
	public static string priceCoin50;
	public static string priceCoin120;
	public static string priceDoubleCoins;
	public static string descriptionDoubleCoins;

	// ストアコントローラー
	private static IStoreController m_StoreController;
	// プラットフォーム拡張機能にアクセスするストア拡張機能
	private static IExtensionProvider m_StoreExtensionProvider;

	/// <summary>
	/// アプリ内課金初期化処理
	/// </summary>
	private void IAPInitProc() {
		// Initializes only when no store controller exists yet.
		initStatus = Const.IAP.INIT_OFF;
		if (m_StoreController == null) {
			InitializePurchasing();
		}
	}

	/// <summary>
	/// 生成
	/// </summary>
	public void InitializePurchasing() {
		if (IsInitialized()) {
			return;
		}
		var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
		builder.AddProduct(kProductIDConsumableCoin10, ProductType.Consumable, new IDs() {
			{ kProductNameConsumableCoin10, AppleAppStore.Name },
			{ kProductNameConsumableCoin10, GooglePlay.Name },
		});
		builder.AddProduct(kProductIDConsumableCoin50, ProductType.Consumable, new IDs() {
			{ kProductNameConsumableCoin50, AppleAppStore.Name },
			{ kProductNameConsumableCoin50, GooglePlay.Name },
		});
		builder.AddProduct(kProductIDConsumableCoin120, ProductType.Consumable, new IDs() {
			{ kProductNameConsumableCoin120, AppleAppStore.Name },
			{ kProductNameConsumableCoin120, GooglePlay.Name },
		});
		builder.AddProduct(kProductIDNonConsumable, ProductType.NonConsumable, new IDs() {
			{ kProductNameNonConsumable, AppleAppStore.Name },
			{ kProductNameNonConsumable, GooglePlay.Name },
		});

		// Kick off the remainder of the set-up with an asynchrounous call, passing the configuration 
		// and this class' instance. Expect a response either in OnInitialized or OnInitializeFailed.
		UnityPurchasing.Initialize(this, builder);
	}

	/// <summary>
	/// アプリ内課金初期化状態確認
	/// </summary>
	/// <returns>判定</returns>
	private bool IsInitialized() {
		return m_StoreController != null && m_StoreExtensionProvider != null;
	}

	/// <summary>
	/// ゲームコイン10
	/// </summary>
	public void BuyConsumableCoin10() {
		BuyProductID(kProductIDConsumableCoin10);
	}

	/// <summary>
	/// ゲームコイン50
	/// </summary>
	public void BuyConsumableCoin50() {
		BuyProductID(kProductIDConsumableCoin50);
	}

	/// <summary>
	/// ゲームコイン120
	/// </summary>
	public void BuyConsumableCoin120() {
		BuyProductID(kProductIDConsumableCoin120);
	}

	/// <summary>
	/// ダブルコインズ
	/// </summary>
	public void BuyNonConsumable() {
		BuyProductID(kProductIDNonConsumable);
	}

	/// <summary>
	/// アプリ内課金購入処理
	/// </summary>
	/// <param name="productId">結果</param>
	public void BuyProductID(string productId)
	{
		// Nothing is sent to the store when it is not initialized or the product is missing or
		// unavailable; those cases are only logged. The purchase result comes later, through
		// ProcessPurchase or OnPurchaseFailed.
		try {
			if (IsInitialized()) {
				Product product = m_StoreController.products.WithID(productId);
				if (product != null && product.availableToPurchase) {
					Debug.Log(string.Format("Purchasing product asychronously: '{0}' - '{1}'", product.definition.id, product.definition.storeSpecificId));
					m_StoreController.InitiatePurchase(product);
				}
				else {				
					Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
				}
			}
			else {
				Debug.Log("BuyProductID FAIL. Not initialized.");
			}
		}
		catch (Exception ex) {
			Debug.Log("BuyProductID: FAIL. Exception during purchase. " + ex);
		}
	}

	/// <summary>
	/// アプリ内課金購入リストア処理
	/// </summary>
	public void RestorePurchases()
	{
		if (!IsInitialized()) {
			Debug.Log("RestorePurchases FAIL. Not initialized.");
			return;
		}
		// Restore is only tried on iPhone and macOS players; other platforms only log.
		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer) {
			Debug.Log("RestorePurchases started ...");
			var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
			apple.RestoreTransactions((result) => {
				Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
			});
		}
		else {
			Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
		}
	}

	/// <summary>
    /// IStoreListener要素 初期化成功
    /// </summary>
    /// <param name="controller">コントローラー</param>
	/// <param name="extensions">拡張機能</param>
    public void OnInitialized (IStoreController controller, IExtensionProvider extensions) {
		Debug.Log("OnInitialized: PASS");
		initStatus = Const.IAP.INIT_ON;
		// Overall Purchasing system, configured with products for this application.
		m_StoreController = controller;
		// Store specific subsystem, for accessing device-specific store features.
		m_StoreExtensionProvider = extensions;

		// Products are matched by their internal id; any id not listed here is skipped.
		foreach (var product in controller.products.all) {
			switch(product.definition.id) {
				case "coin10": 
					priceCoin10 = product.metadata.localizedPriceString;
					break;
				case "coin50": 
					priceCoin50 = product.metadata.localizedPriceString;
					break;
				case "coin120": 
					priceCoin120 = product.metadata.localizedPriceString;
					break;
				case "doublecoins": 
					descriptionDoubleCoins = product.metadata.localizedDescription;
					priceDoubleCoins = product.metadata.localizedPriceString;
					break;
			}
		}
		// Sends IAPInitializedComplete to the first object tagged TitleController.
		GameObject gameObj = GameObject.FindWithTag("TitleController");
		gameObj.SendMessage("IAPInitializedComplete");
    }

	/// <summary>
    /// IStoreListener要素 初期化失敗
    /// </summary>
    /// <param name="error">エラー理由</param>
	public void OnInitializeFailed (InitializationFailureReason error){
		// Only logs. The controller stays null, so later buy calls log that the store is not
		// initialized.
		Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
	}

	/// <summary>
    /// IStoreListener要素 購入成功
    /// </summary>
    /// <param name="args">購入情報</param>
	/// <returns> PurchaseProcessingResult.Complete 購入結果</returns>
	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args) {
		// Ids are compared with exact ordinal matching. The coin10, coin50 and coin120 packs add
		// 10000, 50000 and 120000 coins.
		if(String.Equals(args.purchasedProduct.definition.id, kProductIDConsumableCoin10, StringComparison.Ordinal)) {
			Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
			AddCoin(10000);
		}
		else if(String.Equals(args.purchasedProduct.definition.id, kProductIDConsumableCoin50, StringComparison.Ordinal)) {
			Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
			AddCoin(50000);
		}
		else if(String.Equals(args.purchasedProduct.definition.id, kProductIDConsumableCoin120, StringComparison.Ordinal)) {
			Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
			AddCoin(120000);
		}
		else if(String.Equals(args.purchasedProduct.definition.id, (kProductIDNonConsumable), StringComparison.Ordinal)) {
			Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
			// ダブルコインズフラグ更新
			ApplicationController.doubleCoins = Const.DoubleCoins.DOUBLE_COINS_ON;
			PlayerPrefs.SetInt(Const.PlayerPrefsKey.DoubleCoins, ApplicationController.doubleCoins);
			PlayerPrefs.Save();
			// ショップ画面への反映
			GameObject gameObj = GameObject.FindWithTag("ShopBoard");
			if(gameObj != null) {
				gameObj.SendMessage("OnPurchaseCompleteDoubleCoins");
			}
		}
		else {
			Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
		}

		// Complete is returned in every branch, including an unknown product, so the store treats
		// the transaction as finished.
		return PurchaseProcessingResult.Complete;
	}

	/// <summary>
    /// IStoreListener要素 購入失敗
    /// </summary>
    /// <param name="product">商品情報</param>
	/// <param name="failureReason">失敗理由</param>
	public void OnPurchaseFailed (Product product, PurchaseFailureReason failureReason){
		// Only logs; no state changes.
		Debug.Log (string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason)); 
	}

	/// <summary>
    /// ゲームコイン追加処理
    /// </summary>
    /// <param name="_coin">加算値</param>
	private void AddCoin(int _coin) {
		// Example: a count of 500 plus the coin10 pack gives 10500, which is saved right away. The
		// shop board is notified only if it exists.
		ApplicationController.coinCount += _coin;
		PlayerPrefs.SetInt(Const.PlayerPrefsKey.CoinCount, ApplicationController.coinCount);
		PlayerPrefs.Save();
		// ショップ画面への反映
		GameObject gameObj = GameObject.FindWithTag("ShopBoard");
		if(gameObj != null) {
			gameObj.SendMessage("OnPurchaseCompleteCoin");
		}
	}
}
