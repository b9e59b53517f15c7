// The shop: the store stand-in answers every purchase unpaid; only a test makes it pay.
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class ShopTests : GameTest
{
	/// <summary>
	/// Boots the game, waits for the title to settle, then opens the shop board, so every test that
	/// calls it starts with the board on screen.
	/// </summary>
	void OpenShop()
	{
		Start();
		Do("wait 1", "click TitleController OnShopButton", "wait 1");
	}

	/// <summary>
	/// Looks the board up again on each call, so calling it after the board has closed would hit a
	/// null from Commands.Find.
	/// </summary>
	static ShopBoard Board() => Commands.Find("ShopBoard").GetComponent<ShopBoard>();

	[Fact]
	public void ShopShowsTheStorePricesAndCloses()
	{
		Start();
		// The price is set before the shop button is clicked, and the coin 50 price text is
		// expected to show exactly this string.
		StandardPurchasingModule.SetProductMetadata("coin50", "$4.99");
		Do("wait 1", "click TitleController OnShopButton", "wait 1");
		Assert.Contains("m_Coin50PriceText: $4.99", Screen());
		Assert.True(Board().m_DoubleCoinsButtonObj.activeSelf);
		// While the board is open, the hero panel refuses flicks; after the board closes, the same
		// flick goes through.
		Assert.Contains("does not take touches", Commands.Run("flick SelectPlayerController left"));
		Do("click ShopBoard OnCloseButton", "wait 1", "flick SelectPlayerController left");
		Assert.Null(Commands.Find("ShopBoard"));
		NoErrors();
	}

	[Fact]
	public void APurchaseIsUnpaidAndChangesNothing()
	{
		OpenShop();
		// Without TestPays both purchases fail: coins stay 0, double coins stay off, ChargeOn is
		// never saved, and the engine log records OnPurchaseFailed.
		Do("click ShopBoard OnCoin120Button", "click ShopBoard OnDoubleCoinsButton", "wait 2");
		Assert.Equal(0, ApplicationController.coinCount);
		Assert.Equal(Const.DoubleCoins.DOUBLE_COINS_OFF, ApplicationController.doubleCoins);
		Assert.DoesNotContain("ChargeOn", SavedText());
		Assert.Contains(UnityEngine.StandIn.Engine.log, l => l.Contains("OnPurchaseFailed"));
	}

	[Fact]
	public void APaidPurchaseAddsCoinsAndDoubleCoins()
	{
		OpenShop();
		// From here on, purchases in this test are paid.
		StandardPurchasingModule.TestPays(true);
		Do("click ShopBoard OnCoin50Button", "wait 2");
		// From zero coins, the coin 50 product credits 50000, which is shown on screen and saved;
		// ChargeOn is saved as 1 only in the paid case.
		Assert.Equal(50000, ApplicationController.coinCount);
		Assert.Contains("m_CoinText: 50000", Screen());
		Assert.Contains("CoinCount\tint\t50000", SavedText());
		Assert.Contains("ChargeOn\tint\t1", SavedText());
		Do("click ShopBoard OnDoubleCoinsButton", "wait 2");
		Assert.Contains("DoubleCoins\tint\t1", SavedText());
		// Once double coins is bought, its button hides and the purchased marker shows.
		Assert.False(Board().m_DoubleCoinsButtonObj.activeSelf);
		Assert.True(Board().m_PurchasedImageTextObj.activeSelf);
		NoErrors();
	}

	[Fact]
	public void RestoreIsNotOfferedOnAndroid()
	{
		OpenShop();
		// The restore button stays hidden when the game runs as Android.
		Assert.False(Board().m_RestoreButtonObj.activeSelf);
	}
}
