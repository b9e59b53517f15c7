// The title's jobs, each driven by the host's commands from the start.
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

public class TitleTests : GameTest
{
	/// <summary>
	/// The tests rely on Commands.Find returning null for hidden objects as well as closed ones, so
	/// a locked hero's hidden start button counts as not shown.
	/// </summary>
	static bool Shown(string name) => Commands.Find(name) != null;

	[Fact]
	public void FirstRunShowsTheTitleWithDefaults()
	{
		Start();
		Do("wait 1");
		Assert.True(Shown("StartButtonText"));
		Assert.True(Shown("ShopButton"));		// the store answered
		// With nothing saved there are no bingo bullets, the first hero is selected, and coins
		// start at 0.
		Assert.False(Shown("BingoBulletImage"));
		Assert.Equal("SPEARMAN", Commands.Find("m_CharacterNameText").GetComponent<Text>().text);
		Assert.Contains("m_CoinText: 0", Screen());
		NoErrors();
	}

	/// <summary>
	/// Languages 0 and 1 have no local start text, so only the plain StartButtonText is checked;
	/// languages 2 to 4 expect the local text object to hold the given string.
	/// </summary>
	[Theory]
	[InlineData(0, null)]
	[InlineData(1, null)]
	[InlineData(2, "点击开始游戏")]
	[InlineData(3, "點擊開始遊戲")]
	[InlineData(4, "눌러서 플레이")]
	public void TitleIsShownInTheSavedLanguage(int language, string startText)
	{
		// Saved seeds the save data before Start reads it; three bullets make the bullet image
		// show, and 1234 becomes the coin text.
		Saved(("Language", language), ("BingoBullet", 3), ("CoinCount", 1234), ("GamePoint", 2500));
		Start();
		string screen = Screen();
		if (startText == null) Assert.True(Shown("StartButtonText"));
		else Assert.Contains("StartButtonTextLocal: " + startText, screen);
		Assert.True(Shown("BingoBulletImage"));
		Assert.Contains("m_CoinText: 1234", screen);
		// level 1 needs 5000 points, as the result board counts them
		Assert.Equal(0.5f, Commands.Find("gameLevelSlider").GetComponent<Slider>().value, 3);
	}

	[Fact]
	public void FlickPicksTheNextHeroAndALockedOneCannotStart()
	{
		// One digit per hero: heroes 0 and 1 are at level 1, and the rest are 0, which the test
		// expects to be locked.
		Saved(("PlayerLevel", "1100000000"));
		Start();
		Do("flick SelectPlayerController left");
		Assert.Equal(1, ApplicationController.selectPlayerNo);
		Assert.True(Shown("StartButton"));
		Do("flick SelectPlayerController left");
		Assert.Equal(2, ApplicationController.selectPlayerNo);
		// A locked hero hides the start button, the power-up button and the stars.
		Assert.False(Shown("StartButton"));
		Assert.False(Shown("PowerUpButton"));
		Assert.False(Shown("m_Star1Obj"));
		// Three right flicks from hero 2 go to 1, then 0, then wrap to 9; exactly one hero object
		// is active, and for 9 it is a SelectPlayerBomberman.
		Do("flick SelectPlayerController right", "flick SelectPlayerController right", "flick SelectPlayerController right");
		Assert.Equal(9, ApplicationController.selectPlayerNo);
		Assert.IsType<SelectPlayerBomberman>(Commands.Find("SelectPlayerController").GetComponent<SelectPlayerController>().m_SelectPlayers.Single(p => p.gameObject.activeSelf));
	}

	[Fact]
	public void TheStartRunsAHandlerOnlyThroughAShownButton()
	{
		Start();
		Do("wait 1", "click TitleController OnShopButton", "wait 1");
		// Commands.Run calls a handler only through a visible button: a handler with no button and
		// a hidden start button are both refused, so neither ChargeOn nor PlayerNo reaches the
		// save.
		Assert.Equal("no button for ShopBoard OnPurchaseCompleteDoubleCoins", Commands.Run("click ShopBoard OnPurchaseCompleteDoubleCoins"));
		Do("click ShopBoard OnCloseButton", "wait 1", "flick SelectPlayerController left");		// a locked hero
		Assert.Equal("the button for TitleController OnStartButton is hidden", Commands.Run("click TitleController OnStartButton"));
		Assert.DoesNotContain("ChargeOn", SavedText());
		Assert.DoesNotContain("PlayerNo", SavedText());
	}

	[Fact]
	public void InfinityPanelSwitchesOnlyOnceOpen()
	{
		Start();
		// On a fresh save the infinity panel is absent, and a left flick on the stage panel does
		// not select infinity.
		Do("wait 0.5");
		Assert.False(Shown("LevelInfinityPanel"));
		Do("flick SelectStageLevelController left", "wait 1");
		Assert.NotEqual(Const.LevelInfinity.SELECT, ApplicationController.levelInfinity);

		// Once infinity is saved as OPEN, a left flick selects it and saves 2; a right flick on
		// the right panel returns it to OPEN, and a tap selects it again.
		Saved(("LevelInfinity", Const.LevelInfinity.OPEN));
		Start();
		Do("flick SelectStageLevelController left", "wait 1");
		Assert.Equal(Const.LevelInfinity.SELECT, ApplicationController.levelInfinity);
		Assert.Contains("LevelInfinity\tint\t2", SavedText());
		Do("flick SelectStageRightPanel right", "wait 1");
		Assert.Equal(Const.LevelInfinity.OPEN, ApplicationController.levelInfinity);
		Do("tap SelectStageRightPanel", "wait 1");
		Assert.Equal(Const.LevelInfinity.SELECT, ApplicationController.levelInfinity);
	}

	[Fact]
	public void LevelBoardLocksUnclearedStagesAndSetsTheStage()
	{
		// AwardsNoDamage holds one flag per stage, 30 in all, with only stage 2 set; having a
		// cleared stage shows the level board tip and sets the second HelpTips flag.
		Saved(("HelpTips", "1000"), ("ClearStageLevel", 3), ("AwardsNoDamage", "01" + new string('0', 28)));
		Start();
		Assert.True(Shown("HelpTipsSelectLevelBoard"));		// the first time a stage is cleared
		Assert.Contains("HelpTips\tstring\t1100", SavedText());
		Do("wait 1", "click HelpTipsSelectLevelBoard OnCloseButton", "wait 1");

		Do("click SelectStageLevelController OnSelectLevelButton", "wait 1");
		// With stage 3 cleared, stages 1 to 3 plus the next one are unlocked, so 4 of the 30
		// buttons have no lock image.
		Assert.Equal(4, Enumerable.Range(1, 30).Count(i => !Commands.Find("LevelButton#" + i).GetComponent<LevelButton>().m_LockImageObj.activeSelf));
		// While the level board is open, the stage panel's collider is off, so it takes no
		// touches.
		Assert.False(Commands.Find("SelectStageLevelController").GetComponent<SelectStageLevelController>().m_SelectStageLevelCollider.enabled);
		var stage2 = Commands.Find("LevelButton#2").GetComponent<LevelSelectAwards>();
		Assert.NotEqual(stage2.m_AllDestroyMarkImage.color, stage2.m_NoDamageMarkImage.color);	// stage 2 has the No Damage award
		// Stage 5 is locked, so its click is ignored and the board stays open; stage 4 closes the
		// board, and the chosen stage is set, saved and shown.
		Do("click LevelButton#5 OnLevelButton", "wait 1");
		Assert.True(Shown("SelectLevelBoard"));		// locked: nothing happens
		Do("click LevelButton#4 OnLevelButton", "wait 1");
		Assert.False(Shown("SelectLevelBoard"));
		Assert.Equal(4, ApplicationController.stageLevel);
		Assert.Contains("StageLevel\tint\t4", SavedText());
		Assert.Contains("m_LevelSelectLevelText: 4", Screen());
		Do("flick SelectPlayerController left");		// the panels take touches again
		NoErrors();
	}

	[Fact]
	public void SettingsChangeVolumeAndLanguageAndOpenLinks()
	{
		Start();
		// The music value takes effect at once on the gameplay AudioSource; both saved volumes are
		// checked after the board closes.
		Do("click TitleController OnSettingButton", "wait 1", "click MusicVolumeSlider value 0.25", "click EffectVolumeSlider value 0.5");
		Assert.Equal(0.25f, ApplicationController.musicVolume);
		Assert.Equal(0.25f, Commands.Find("GameplayController").GetComponent<AudioSource>().volume);
		Do("click SettingBoard OnMoreAppsButton", "click SettingBoard OnHowToPlayButton", "wait 1");
		// More Apps opens the store's developer page through OpenURL, which the engine prints.
		Assert.Contains(Engine.printed, l => l.StartsWith("[OpenURL] https://play.google.com/store/apps/developer"));
		Assert.True(Shown("HowToPlayBoard"));
		Do("click HowToPlayBoard OnPanelButton", "wait 1", "click SettingBoard OnCloseButton", "wait 1");
		Assert.Contains("MusicVolume\tfloat\t0.25", SavedText());
		Assert.Contains("EffectVolume\tfloat\t0.5", SavedText());

		// Picking Traditional Chinese changes the settings title while the board is open, changes
		// the start text once it closes, and saves language 3.
		Do("click TitleController OnSettingButton", "wait 1", "click SettingBoard OnLanguageButton", "wait 1",
			"click LanguageBoard OnChineseTraditionalButton", "click LanguageBoard OnCloseButton", "wait 1");
		Assert.Contains("m_TitleTextLocalObj: 設置", Screen());
		Do("click SettingBoard OnCloseButton", "wait 1");
		Assert.Contains("StartButtonTextLocal: 點擊開始遊戲", Screen());
		Assert.Contains("Language\tint\t3", SavedText());
		NoErrors();
	}

	[Fact]
	public void PowerUpSpendsCoinsUntilTheMaxLevel()
	{
		// 500000 coins pay for the power-ups; the first click raises hero 0 from level 1 to 2 and
		// subtracts levelupCoinTable[1], and two more clicks are expected to reach MAX_LEVEL,
		// which hides the button.
		Saved(("CoinCount", 500000));
		Start();
		Do("click PowerUpButton OnPowerUpButton");
		Assert.Equal(2, ApplicationController.playerLevel[0]);
		Assert.Equal(500000 - ApplicationController.levelupCoinTable[1], ApplicationController.coinCount);
		Assert.Contains("PlayerLevel\tstring\t2000000000", SavedText());
		Do("click PowerUpButton OnPowerUpButton", "click PowerUpButton OnPowerUpButton");
		Assert.Equal(Const.Player.MAX_LEVEL, ApplicationController.playerLevel[0]);
		Assert.False(Shown("PowerUpButton"));
		Assert.Contains("m_CoinText: " + ApplicationController.coinCount, Screen());
		NoErrors();
	}

	[Fact]
	public void PowerUpWithoutEnoughCoinsOpensTheShop()
	{
		// With 0 coins, power-up leaves the hero at level 1 and opens the shop instead.
		Start();
		Do("wait 1", "click PowerUpButton OnPowerUpButton", "wait 1");
		Assert.Equal(1, ApplicationController.playerLevel[0]);
		Assert.True(Shown("ShopBoard"));
	}
}
