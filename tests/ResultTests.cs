// The jobs after a stage, each driven by the host's commands from the title through a real end of a stage:
// the +1000 coins ad, the interstitial, the result board, its queue of notice boards, the Infinity result,
// double coins by an ad, sharing, and where the result board leads; then the rules they rest on.
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test sets a saved state, plays stage 1 (or a given stage) from the title with a fixed
/// random seed, and ends it by losing or clearing. It then follows the boards and saved values step
/// by step.
/// </summary>
public class ResultTests : GameTest
{
	/// <summary>
	/// The fixed middle of every share message, between the text and the image name; the tests
	/// compare whole printed lines against it.
	/// </summary>
	const string Url = " in #HeroOrDead iOS[goo.gl/IBP1ri] Android[goo.gl/9Et0Lv] | image: ";
	static bool Shown(string name) => Commands.Find(name) != null;
	/// <summary>
	/// Tries TextMeshPro text first, then legacy UI Text. It gives null if the object is missing or
	/// has neither component.
	/// </summary>
	static string Text(string name) => Commands.Find(name)?.GetComponent<TMP_Text>()?.text ?? Commands.Find(name)?.GetComponent<Text>()?.text;
	static GameObject[] Tagged(string tag) => GameObject.FindGameObjectsWithTag(tag);
	/// <summary>
	/// Only the screen x of a zombie is used; every touch is made at the fixed screen y of 300.
	/// </summary>
	static int ScreenX(Vector3 world) => (int)Camera.main.WorldToScreenPoint(world).x;
	string Boards() => Screen().Split('\n')[0];
	/// <summary>
	/// True only while all four result buttons show; they stay hidden while a notice board is
	/// queued.
	/// </summary>
	bool Buttons() => new[] { "shareButtonObj", "powerUpButtonObj", "goTitleButtonObj", "retryButtonObj" }.All(Shown);
	/// <summary>
	/// Matches one whole saved line "key\ttype\tvalue". Any non-string counts as int, so levels
	/// given as strings such as "4100000000" must be passed as strings.
	/// </summary>
	void Saves(string key, object value) => Assert.Contains(key + "\t" + (value is string ? "string" : "int") + "\t" + value + "\n", SavedText());

	/// <summary>A returning player (How to play and the level tip seen) with a level-4 spearman starts a stage from the title.</summary>
	void Play(params (string, object)[] saved)
	{
		// The first digit of PlayerLevel is the spearman's level 4. The samurai test shows the
		// second digit turning from 0 to 1 when it unlocks.
		Saved(new (string, object)[] { ("HelpTips", "1100"), ("PlayerLevel", "4000000000") }.Concat(saved).ToArray());
		// Seed 0 makes every stage play the same way, which the exact coin counts such as 460
		// depend on.
		Engine.Seed(0);
		Start();
		Do("click TitleController OnStartButton");
	}

	/// <summary>Lets the zombies break the fort (game over) and waits for the board that follows.</summary>
	void Lose(string board = "ResultBoard")
	{
		// Waits at most 600 × 0.1 s, then asserts with the board's name as the message.
		for (int i = 0; i < 600 && !Shown(board); i++) Do("wait 0.1");
		Assert.True(Shown(board), board);
	}

	/// <summary>Shoots the nearest zombie, sparing those in a helpman's line, until the stage ends or until() holds.</summary>
	void Hunt(Func<bool> until)
	{
		// Whether a touch is held, so that the next shot drags rather than touching again, and so
		// that a held touch is released when no target is left.
		bool down = false;
		// Stops after at most 6000 steps of 0.1 s, at the end of the stage, or when the caller's
		// condition holds.
		for (int i = 0; i < 6000 && !Shown("GameClear") && !Shown("GameOver") && !until(); i++) {
			var helpmen = Tagged("Helpman");
			// Targets are zombies closer than z 34 and within x ±6.5. Any zombie within 1.5 in x
			// of a helpman is left alone, since a shot along that column could hit the helpman;
			// the nearest in z is taken first.
			var target = Tagged("Enemy").Where(z => z.transform.position.z < 34 && Mathf.Abs(z.transform.position.x) < 6.5f
				&& !helpmen.Any(h => Mathf.Abs(h.transform.position.x - z.transform.position.x) < 1.5f)).OrderBy(z => z.transform.position.z).FirstOrDefault();
			if (target == null) { if (down) Do("release"); down = false; Do("wait 0.1"); continue; }
			Do((down ? "drag " : "touch ") + ScreenX(target.transform.position) + " 300", "wait 0.1");
			down = true;
		}
		// Lets go of any held touch so that no touch outlives the hunt.
		if (down) Do("release");
	}

	/// <summary>Waits for the helpman to come (so no shot meets it), clears the stage and waits for the board that follows.</summary>
	void Clear(string board = "ResultBoard")
	{
		Do("wait 8");
		Hunt(() => false);
		// Asserts that the stage really ended in a clear before waiting for the board.
		Assert.True(Shown("GameClear"));
		Lose(board);
	}

	// ------------------------------------------------------------------ jobs

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void EverySixthResultOffersAnAdForAThousandCoins(bool watch)
	{
		// A count of 5 makes this the sixth result, which shows the ad board and resets the count
		// to 0.
		Play(("WatchAdsCount", 5));
		Lose("WatchAdsBoard");
		Assert.False(Shown("ResultBoard"));
		Saves("WatchAdsCount", 0);
		if (watch) {
			Do("click WatchAdsBoard OnWatchButton", "wait 0.5");
			Assert.Contains("[Ad] rewardedVideo", Engine.printed);
			Do("wait 1");
			// Midway through, the coin text is still counting up toward 1000.
			Assert.InRange(int.Parse(Text("m_CoinText")), 1, 999);	// counting up
			Do("wait 1");
		} else Do("click WatchAdsBoard OnCloseButton");
		Assert.DoesNotContain("WatchAdsBoard", Boards());
		Assert.Equal(watch ? "x 1000" : "x 0", Text("getCoinText"));
		Saves("CoinCount", watch ? 1000 : 0);
		NoErrors();
	}

	[Fact]
	public void AFreePlayerSeesAnInterstitialEveryFourthResultFromStage18ThenTheResult()
	{
		// A count of 3 makes this the fourth result, at stage 18.
		Play(("StageLevel", 18), ("AdmobCount", 3));
		// Waits until the interstitial's print appears.
		for (int i = 0; i < 600 && !Engine.printed.Contains("[Ad] video"); i++) Do("wait 0.1");
		Assert.Equal(0, GameObject.Find("GameplayController").GetComponent<AudioSource>().volume);	// muted for the ad
		Assert.False(Shown("ResultBoard"));
		Saves("AdmobCount", 0);
		// The result board follows the ad after this wait.
		Do("wait 1.1");
		Assert.True(Shown("ResultBoard"));
		Assert.Equal("LEVEL 18", Text("stageLevelTextObj"));
		NoErrors();
	}

	[Fact]
	public void TheResultBoardAddsCoinsNewAwardsAndLevelsInTheSavedLanguage()
	{
		// Korean; a Double Coins owner; the All Rescue award of stage 1 won before; 1000 points and one helpman short of the next levels
		Play(("Language", 4), ("DoubleCoins", 1), ("CoinCount", 1000), ("AwardsAllRescue", "1" + new string('0', 29)), ("GamePoint", 4000), ("FortPoint", 9));
		// Coins trace: 160 won plus 1000 saved gives 1160. Two new awards at +100 each give 360,
		// which Double Coins turns into 720, for a total of 1720.
		Clear();
		Assert.Equal("레벨 1", Text("stageLevelTextLocalObj"));
		Assert.Equal("1600", Text("scoreText"));
		Assert.Equal("x 160", Text("getCoinText"));
		Assert.Equal("x 1160", Text("totalCoinText"));
		Saves("CoinCount", 1160);
		Assert.Equal(0.8f, Commands.Find("gameLevelSlider").GetComponent<Slider>().value, 3);
		Do("wait 2");
		// two new awards, +100 each; All Rescue was won before
		Assert.True(Shown("m_AllDestroyAwardsObj") && Shown("m_NoDamageAwardsObj") && Shown("m_AllRescueAwardsObj"));
		Assert.Equal("x 360", Text("getCoinText"));
		// Thirty digits, one per stage; the leading 1 marks stage 1.
		Saves("AwardsAllDestroy", "1" + new string('0', 29));
		Saves("AwardsNoDamage", "1" + new string('0', 29));
		Saves("AwardsAllRescue", "1" + new string('0', 29));
		Assert.Equal("레벨 업！！", Text("gameLevelUpTextLocalObj"));
		Assert.Equal("2", Text("gameLevelText"));
		Assert.Equal(0.06f, Commands.Find("gameLevelSlider").GetComponent<Slider>().value, 2);	// 600 of 10000
		Assert.Equal("레벨 업！！", Text("fortLevelUpTextLocalObj"));
		Assert.Equal("2", Text("fortLevelText"));
		Do("wait 2");
		Assert.Equal("x 720", Text("getCoinText"));	// doubled
		Assert.Equal("x 1720", Text("totalCoinText"));
		Saves("CoinCount", 1720);
		Saves("GameLevel", 2);
		Saves("GamePoint", 600);
		Saves("PlayerLevel", "4100000000");	// the samurai unlocked
		Saves("FortLevel", 2);
		Saves("FortPoint", 0);
		Saves("ClearStageLevel", 1);
		Do("wait 1");
		Assert.Equal("사무라이", Text("m_PlayerNameTextLocalObj"));
		NoErrors();
	}

	[Fact]
	public void NoticeBoardsComeOneAfterAnotherNewHeroFortUpAndNeedPower()
	{
		// a level-1 spearman who can pay for a power-up; a level and a fort level to gain
		Play(("PlayerLevel", "1000000000"), ("CoinCount", 20000), ("GamePoint", 4000), ("FortPoint", 9));
		Clear();
		Do("wait 4");
		// Notices come one at a time over the result board, and the level-up board comes first.
		Assert.Equal("boards: ResultBoard(Clone), GameLevelUpBoard(Clone)", Boards());
		Assert.False(Buttons());
		Assert.Equal("SAMURAI", Text("m_PlayerNameTextObj"));
		Do("click GameLevelUpBoard OnShareButton", "click ShareBoard OnNativeShareButton");
		Assert.Equal("[Share] Hello Share Intent | Unlock new Character" + Url + "samurai | to: chooser", Engine.printed.Last());
		Do("wait 0.5", "click ShareBoard OnCloseButton", "wait 0.3");
		// The change button makes the unlocked samurai the current hero.
		Do("click GameLevelUpBoard OnChangeButton", "wait 0.6");
		Saves("PlayerNo", 1);
		Assert.Equal("samurai", Commands.Find("heroImage").GetComponent<RawImage>().texture.name);
		Assert.Equal("boards: ResultBoard(Clone), FortLevelUpBoard(Clone)", Boards());
		Do("click FortLevelUpBoard OnShareButton", "click ShareBoard OnNativeShareButton");
		Assert.Equal("[Share] Hello Share Intent | The Fort Upgrade ! Get new Guard" + Url + "fortGuard | to: chooser", Engine.printed.Last());
		Do("wait 0.5", "click ShareBoard OnCloseButton", "wait 0.3", "click FortLevelUpBoard OnCloseButton", "wait 0.6");
		Assert.Equal("boards: ResultBoard(Clone), NeedPowerNoticeBoard(Clone)", Boards());	// queued last
		Do("click NeedPowerNoticeBoard OnCloseButton", "wait 0.6");
		Assert.Equal("boards: ResultBoard(Clone)", Boards());
		Assert.True(Buttons() && Shown("nextLevelButtonObj") && Shown("adsButtonObj"));
		NoErrors();
	}

	[Fact]
	public void EverySixthLostStagePromptsForPowerAndThePowerUpButtonSpendsCoins()
	{
		// A count of 5 makes this the sixth lost stage. With 10500 coins and a power-up priced at
		// 10000, 500 coins are left after one power-up.
		Play(("PlayerLevel", "1000000000"), ("CoinCount", 10500), ("NeedPowerCount", 5));
		Lose();
		Do("wait 2");
		Assert.Equal("boards: ResultBoard(Clone), NeedPowerNoticeBoard(Clone)", Boards());
		Saves("NeedPowerCount", 0);
		Do("click NeedPowerNoticeBoard OnCloseButton", "wait 0.6", "click ResultBoard OnPowerUpButton", "wait 0.5");
		Assert.Equal("10000", Text("coinText"));
		// One star at level 1, two after the power-up. The price shown then rises to 100000.
		Assert.True(Shown("m_Star1Obj") && !Shown("m_Star2Obj"));
		Do("click PowerUpButton OnPowerUpButton", "wait 0.3");
		Assert.True(Shown("m_Star2Obj") && !Shown("m_Star3Obj"));
		Assert.Equal("100000", Text("coinText"));
		Assert.Equal("x 500", Text("totalCoinText"));
		Saves("PlayerLevel", "2000000000");
		Saves("CoinCount", 500);
		Do("click NeedPowerBoard OnCloseButton", "wait 0.3");
		Assert.Equal("boards: ResultBoard(Clone)", Boards());
		NoErrors();
	}

	[Fact]
	public void ClearingStage30UnlocksInfinityWithTenThousandCoinsAndItsButtonStartsIt()
	{
		// Every hero is at level 4 and the fort is at level 3, so clearing this stage can bring no
		// hero or fort notice.
		Play(("StageLevel", 30), ("ClearStageLevel", 29), ("PlayerNo", 5), ("PlayerLevel", "4444444444"), ("FortLevel", 3));
		Clear();
		Saves("LevelInfinity", 1);
		Saves("ClearStageLevel", 30);
		Do("wait 4");
		// the only notice: the level gained unlocks no hero (all are), the fort is at its top
		Assert.Equal("boards: ResultBoard(Clone), UnlockInfinityBoard(Clone)", Boards());
		Assert.Equal("MAX LEVEL", Text("fortLevelUpTextObj"));
		// Skips the "x " prefix to read the number of coins won.
		int coins = int.Parse(Text("getCoinText").Substring(2)), total = ApplicationController.coinCount;
		Do("click UnlockInfinityBoard OnCloseButton", "wait 0.6");
		// Closing the unlock board adds 10000 to both the won coins and the saved total.
		Assert.Equal("x " + (coins + 10000), Text("getCoinText"));
		Saves("CoinCount", total + 10000);
		Assert.True(Shown("levelInfinityButtonObj") && !Shown("nextLevelButtonObj"));
		Do("click ResultBoard OnLevelInfinityButton");
		Saves("LevelInfinity", 2);
		Assert.False(Shown("ResultBoard"));
		Assert.Equal("INFINITY\nSTART", Text("GameStartText"));
		NoErrors();
	}

	[Theory]
	[InlineData("OnRateButton")]
	[InlineData("OnNoThanksButton")]
	[InlineData("OnAskLaterButton")]
	public void EveryFifteenthResultAsksToRateTheApp(string button)
	{
		// A count of 14 makes this the fifteenth result.
		Play(("ReviewCount", 14));
		Lose();
		Do("wait 2");
		Assert.Equal("boards: ResultBoard(Clone), ReviewBoard(Clone)", Boards());
		Saves("ReviewCount", 0);
		Do("click ReviewBoard " + button, "wait 0.6");
		Assert.Equal("boards: ResultBoard(Clone)", Boards());
		Assert.True(Buttons());
		// Only the rate button opens the store page.
		Assert.Equal(button == "OnRateButton", Engine.printed.Contains("[OpenURL] https://play.google.com/store/apps/details?id=com.milavo.heroordead.zombie"));
		// Rating and "no thanks" both save ReviewOn 1; "ask later" leaves it unsaved.
		Assert.Equal(button != "OnAskLaterButton", SavedText().Contains("ReviewOn\tint\t1"));
		NoErrors();
	}

	/// <summary>An Infinity game with a level-4 rifleman (the ranking guide already seen).</summary>
	void PlayInfinity(params (string, object)[] saved) =>
		Play(new (string, object)[] { ("LevelInfinity", 2), ("PlayerNo", 5), ("PlayerLevel", "4444444444"), ("HelpTips", "1101") }.Concat(saved).ToArray());

	[Fact]
	public void BulletsWonInAStageOfferBingoWhichOpensTheBingoBoard()
	{
		PlayInfinity();
		EnemyController.infiniteRound = 4;	// as after three rounds: a treasure box ends this one
		Hunt(() => Shown("treasureBox"));
		var box = Commands.Find("treasureBox").transform;
		Do("wait 1", "touch " + ScreenX(box.position) + " 300", "wait 0.5", "release");	// five bullet boxes, taken at game over
		Lose("InfiniteResultBoard");
		Do("wait 1.5", "click InfiniteResultBoard OnCloseButton", "wait 2.5");
		Assert.Equal("boards: ResultBoard(Clone), PlayBingoBoard(Clone)", Boards());
		// The bullet boxes taken become bingo bullets, which is why the bingo offer appears.
		Assert.True(ApplicationController.bingoBullet > 0);
		Do("click PlayBingoBoard OnPlayBingo", "wait 1");
		Assert.Contains("BingoBoard(Clone)", Boards());
		Do("click BingoBoard OnCloseButton", "wait 1");
		Assert.Equal("boards: ResultBoard(Clone), PlayBingoBoard(Clone)", Boards());	// bullets left: it stays
		Do("click PlayBingoBoard OnCloseButton", "wait 0.6");
		Assert.Equal("boards: ResultBoard(Clone)", Boards());
		Assert.True(Buttons() && Shown("levelInfinityButtonObj"));
		NoErrors();
	}

	[Fact]
	public void InfinityGameOverShowsTheScoreAgainstTheBestSavesANewRecordThenTheResult()
	{
		// The saved best of 100 is lower than the 300 or more this game scores, so the game sets a
		// new record.
		PlayInfinity(("BestScore", 100), ("BestRound", 1), ("BestHero", 3));
		Hunt(() => GameplayController.gameScore >= 300);
		Lose("InfiniteResultBoard");
		int score = GameplayController.gameScore;
		Assert.Equal(score.ToString(), Text("m_ScoreText"));
		Assert.Equal(score.ToString(), Text("m_BestScoreText"));
		Assert.Equal("archer", Commands.Find("m_BestHeroImage").GetComponent<RawImage>().texture.name);	// the best so far
		Assert.False(Shown("m_TopHeroObj"));	// no ranking fetched
		Saves("BestScore", score);
		Saves("BestRound", 1);
		// The best hero becomes PlayerNo 5, the rifleman played; the best round stays 1.
		Saves("BestHero", 5);
		Saves("UpdateRanking", 1);
		Do("wait 1.5");
		Assert.True(Shown("m_NewRecordTextObj"));
		// The slider of the score against the best is full for a new record.
		Assert.Equal(1f, Commands.Find("m_Slider").GetComponent<Slider>().value, 3);
		Do("click InfiniteResultBoard OnCloseButton", "wait 2.5");
		Assert.Equal("boards: ResultBoard(Clone)", Boards());
		Assert.Equal("INFINITY", Text("stageLevelTextObj"));
		Assert.Equal(score.ToString(), Text("bestScoreTextObj"));
		Assert.False(Shown("awardsObj"));
		Assert.True(Buttons() && Shown("levelInfinityButtonObj") && Shown("rankingButtonObj"));
		NoErrors();
	}

	[Fact]
	public void AnAdDuringTheCountdownDoublesTheStageCoins()
	{
		Play();
		Clear();
		Do("wait 3");
		// Clearing stage 1 with seed 0 wins 460 coins.
		Assert.Equal("x 460", Text("getCoinText"));
		Assert.True(Shown("adsButtonObj"));
		Do("wait 3", "click ResultBoard OnAdsButton");
		Assert.False(Shown("adsButtonObj"));
		Do("wait 2", "click ResultBoard OnRetryButton");	// ignored while the coins are doubled
		Assert.True(Shown("ResultBoard"));
		Do("wait 2.5");
		// Doubled: 2 × 460.
		Assert.Equal("x 920", Text("getCoinText"));
		Saves("CoinCount", 920);
		NoErrors();
	}

	[Fact]
	public void ShareTheScoreToTwitterOrAnyAppWhileTheCountdownWaits()
	{
		Play();
		Hunt(() => GameplayController.gameScore >= 200);
		Lose();
		// Opening the share board pauses the countdown, so the ad button is still there after 7 s.
		Do("wait 2", "click ResultBoard OnShareButton", "wait 7");
		Assert.True(Shown("adsButtonObj"));	// the clock stopped
		string score = GameplayController.gameScore.ToString();
		Do("click ShareBoard OnTwitterButton");
		// The Twitter button targets an app matching "twi"; the native button targets the system
		// chooser.
		Assert.Equal("[Share] Hello Share Intent | I just got " + score + " points" + Url + "spearman | to: app matching \"twi\"", Engine.printed.Last());
		Do("click ShareBoard OnNativeShareButton");
		Assert.EndsWith("| to: chooser", Engine.printed.Last());
		Do("click ShareBoard OnCloseButton", "wait 0.3");
		Assert.Equal("boards: ResultBoard(Clone)", Boards());
		Do("wait 6");
		Assert.False(Shown("adsButtonObj"));	// the clock went on and ran out
		NoErrors();
	}

	[Theory]
	[InlineData("OnNextLevelButton", 2, "LEVEL 2\nSTART")]
	[InlineData("OnRetryButton", 1, "LEVEL 1\nSTART")]
	[InlineData("OnGoTitleButton", 2, null)]
	public void TheResultBoardLeadsToTheNextLevelARetryOrTheTitle(string button, int stage, string start)
	{
		Play();
		Clear();
		Do("wait 3", "click ResultBoard " + button, "wait 0.5");
		Assert.False(Shown("ResultBoard"));
		// A cleared stage saves 2 for both the next level and the title, while a retry keeps 1.
		Saves("StageLevel", stage);
		if (start != null) Assert.Equal(start, Text("GameStartText"));
		else Assert.True(Shown("StartButtonText") && !Shown("GamePlayUI"));
		NoErrors();
	}

	// ------------------------------------------------------------------ rules

	[Fact]
	public void ChangingHeroCountsTheStageCoinsOnceForTheNeedPowerPrompt()
	{
		// 9400 + 460 won is short of the 10000 a level-1 samurai needs (counted twice it would not be)
		Play(("CoinCount", 9400), ("GamePoint", 4000));
		Clear();
		Do("wait 4", "click GameLevelUpBoard OnChangeButton", "wait 1");
		// 9400 + 460 = 9860, counted once, which stays under 10000, so no need-power notice
		// follows.
		Assert.Equal(9860, ApplicationController.coinCount);
		Assert.Equal("boards: ResultBoard(Clone)", Boards());
		Assert.True(Buttons());
		NoErrors();
	}

	[Fact]
	public void AnAdNotWatchedToTheEndGivesNothingAndTheGameGoesOn()
	{
		Play(("WatchAdsCount", 5));
		// Sets the result of the next ad shown; here it is skipped, so no 1000-coin bonus is paid.
		Advertisement.nextResult = ShowResult.Skipped;
		Clear("WatchAdsBoard");
		Do("click WatchAdsBoard OnWatchButton", "wait 1.2");
		Assert.Equal("x 160", Text("getCoinText"));	// no +1000, but the result
		Do("wait 3");
		Assert.Equal("x 460", Text("getCoinText"));
		// This time the doubling ad fails, which leaves the coins as they are and logs the error
		// checked at the end.
		Advertisement.nextResult = ShowResult.Failed;
		Do("click ResultBoard OnAdsButton", "wait 4.5");
		Assert.Equal("x 460", Text("getCoinText"));	// not doubled
		Saves("CoinCount", 460);
		Do("click ResultBoard OnRetryButton");	// the buttons still answer
		Assert.Equal("LEVEL 1\nSTART", Text("GameStartText"));
		Assert.Contains("Error: The ad failed to be shown.", Engine.log);
	}
}
