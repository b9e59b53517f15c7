// The result part of the scene: the result boards, notice boards, share and ranking boards, the watch-ads board, AWSController.
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public static partial class Scene
{
	/// <summary>
	/// The board prefabs are built here, then AWSController. The static prefab fields set here are
	/// copied later by BuildPlay into GameplayController.
	/// </summary>
	static void BuildResult()
	{
		// maskBGPrefab has to exist before the result board is built, because WireResultBoard
		// copies it into rb.maskBGPrefab.
		maskBGPrefab = Prefab<Image>("MaskBG").gameObject;
		watchAdsBoardPrefab = Prefab<WatchAdsBoard>("WatchAdsBoard", null, b => {
			Localized(b);
			Buttons(b, "OnWatchButton", "OnCloseButton");
		}).gameObject;
		// The result board prefab is tagged "ResultBoard" and wired by WireResultBoard.
		resultBoardPrefab = Prefab<ResultBoard>("ResultBoard", "ResultBoard", WireResultBoard).gameObject;
		infiniteResultBoardPrefab = Prefab<InfiniteResultBoard>("InfiniteResultBoard", null, b => {
			// the best and top markers on the gauge, each a hero picture with its label
			b.m_BestHeroObj = Child<RectTransform>(b, "m_BestHeroObj").gameObject;
			b.m_BestHeroImage = Child<RawImage>(b.m_BestHeroObj.transform, "m_BestHeroImage");
			// Labels creates m_BestText and m_BestTextLocal under the best-hero marker; the top
			// marker below gets the same pair with "m_Top".
			Labels(b.m_BestHeroObj, "m_Best", out b.m_BestTextObj, out b.m_BestTextLocalObj);
			b.m_TopHeroObj = Child<RectTransform>(b, "m_TopHeroObj").gameObject;
			b.m_TopHeroImage = Child<RawImage>(b.m_TopHeroObj.transform, "m_TopHeroImage");
			Labels(b.m_TopHeroObj, "m_Top", out b.m_TopTextObj, out b.m_TopTextLocalObj);
			b.m_NewRecordObj = Child<RectTransform>(b, "m_NewRecordObj").gameObject;
			b.m_NewRecordTextObj = Child<Text>(b.m_NewRecordObj.transform, "m_NewRecordTextObj").gameObject;
			b.m_NewRecordTextLocalObj = Child<Text>(b.m_NewRecordObj.transform, "m_NewRecordTextLocalObj").gameObject;
			Buttons(b, "OnCloseButton");
		}).gameObject;
		// rankingUrl comes from --ranking-url. When it is absent, AWSController keeps its own
		// serviceURL.
		Build<AWSController>("AWSController", null, "AWSController", a => { if (rankingUrl != null) a.serviceURL = rankingUrl; });
	}

	/// <summary>
	/// The sub-objects are built and assigned first, then Fill(rb) runs. The button and text
	/// objects that Labels reads (bestScoreTextObj, rankingButtonObj and the rest) are not assigned
	/// in this method, so they must be set by the time Fill(rb) returns, or Labels throws on a null
	/// parent.
	/// </summary>
	static void WireResultBoard(ResultBoard rb)
	{
		rb.adsButtonObj = Child<RectTransform>(rb, "adsButtonObj").gameObject;
		// The countdown clock sits under the ads button.
		rb.countdownClockObj = Fill(Child<CountdownClock>(rb.adsButtonObj.transform, "countdownClockObj")).gameObject;

		var coin = Child<ResultCoin>(rb, "coinObj");
		rb.coinObj = coin.gameObject;
		// The board and the coin object share the same getCoinText.
		rb.getCoinText = coin.m_GetCoinText = Child<TextMeshProUGUI>(coin, "getCoinText");
		rb.totalCoinText = Child<TextMeshProUGUI>(coin, "totalCoinText");

		var aw = Child<ResultAwards>(rb, "awardsObj");
		rb.awardsObj = aw.gameObject;
		// The awards point at the coin object itself as their coin info.
		aw.m_CoinGetInfoObj = coin.gameObject;
		// The three plus-coin objects start hidden.
		aw.m_AllDestroyPlusCoinObj = Child<RectTransform>(aw, "m_AllDestroyPlusCoinObj", false).gameObject;
		aw.m_NoDamagePlusCoinObj = Child<RectTransform>(aw, "m_NoDamagePlusCoinObj", false).gameObject;
		aw.m_AllRescuePlusCoinObj = Child<RectTransform>(aw, "m_AllRescuePlusCoinObj", false).gameObject;
		(aw.m_AllDestroyAwardsObj, aw.m_NoDamageAwardsObj, aw.m_AllRescueAwardsObj) = (Child<Image>(aw, "m_AllDestroyAwardsObj").gameObject,
			Child<Image>(aw, "m_NoDamageAwardsObj").gameObject, Child<Image>(aw, "m_AllRescueAwardsObj").gameObject);	// the award marks
		// Fill(aw) runs after the explicit assignments. The m_AllDestroyText, m_NoDamageText and
		// m_AllRescueText used at the Labels calls below are not set in this method.
		Fill(aw);

		var gl = Child<ResultGameLevel>(rb, "gameLevelObj");
		rb.gameLevelObj = gl.gameObject;
		Fill(gl);

		var fl = Child<ResultFortLevel>(rb, "fortLevelObj");
		rb.fortLevelObj = fl.gameObject;
		Fill(fl);
		Fill(rb);

		// the localized labels sit on the buttons and texts they name
		var loc = rb.gameObject.AddComponent<ResultBoardLocalize>();
		Labels(rb.bestScoreTextObj, "best", out loc.m_BestTextObj, out loc.m_BestTextLocalObj);
		Labels(rb.rankingButtonObj, "ranking", out loc.m_RankingButtonTextObj, out loc.m_RankingButtonTextLocalObj);
		Labels(rb.levelInfinityButtonObj, "infinity", out loc.m_InfinityButtonTextObj, out loc.m_InfinityButtonTextLocalObj);
		Labels(rb.nextLevelButtonObj, "next", out loc.m_NextButtonTextObj, out loc.m_NextButtonTextLocalObj);
		Labels(rb.adsButtonObj, "watchAnAds", out loc.m_WatchAnAdsTextObj, out loc.m_WatchAnAdsTextLocalObj);
		// The ads button carries two label pairs: "watchAnAds" and "up".
		Labels(rb.adsButtonObj, "up", out loc.m_UpTextObj, out loc.m_UpTextLocalObj);
		Labels(aw.m_AllDestroyText, "allDestroyGuide", out loc.m_AllDestroyGuideTextObj, out loc.m_AllDestroyGuideTextLocalObj);
		Labels(aw.m_NoDamageText, "noDamageGuide", out loc.m_NoDamageGuideTextObj, out loc.m_NoDamageGuideTextLocalObj);
		Labels(aw.m_AllRescueText, "allRescueGuide", out loc.m_AllRescueGuideTextObj, out loc.m_AllRescueGuideTextLocalObj);
		Labels(rb.shareButtonObj, "share", out loc.m_ShareButtonTextObj, out loc.m_ShareButtonTextLocalObj);
		Labels(rb.powerUpButtonObj, "powerUp", out loc.m_PowerUpButtonTextObj, out loc.m_PowerUpButtonTextLocalObj);
		Labels(rb.goTitleButtonObj, "goTitle", out loc.m_GoTitleButtonTextObj, out loc.m_GoTitleButtonTextLocalObj);
		Labels(rb.retryButtonObj, "retry", out loc.m_RetryButtonTextObj, out loc.m_RetryButtonTextLocalObj);
		Buttons(rb, "OnAdsButton", "OnShareButton", "OnRankingButton", "OnPowerUpButton", "OnGoTitleButton", "OnRetryButton", "OnNextLevelButton", "OnLevelInfinityButton");

		rb.maskBGPrefab = maskBGPrefab;
		// The share board is a separate prefab with three buttons.
		rb.shareBoardPrefab = Prefab<ShareBoard>("ShareBoard", null, b => Buttons(b, "OnTwitterButton", "OnNativeShareButton", "OnCloseButton")).gameObject;
		rb.gameLevelUpBoardPrefab = Notice<GameLevelUpBoard>("GameLevelUpBoard", b => {
			Localized(b);
			Buttons(b, "OnChangeButton", "OnShareButton");
		});
		rb.fortLevelUpBoardPrefab = Notice<FortLevelUpBoard>("FortLevelUpBoard", b => {
			Localized(b);
			Buttons(b, "OnShareButton");
		});
		rb.needPowerNoticeBoardPrefab = Notice<NeedPowerNoticeBoard>("NeedPowerNoticeBoard", Localized);
		rb.needPowerBoardPrefab = Notice<NeedPowerBoard>("NeedPowerBoard", b => {
			// The power-up button sits inside the notice's m_BoardObj, which Notice has already
			// created by the time this callback runs.
			var p = Child<PowerUpButton>(b.m_BoardObj.transform, "PowerUpButton");
			p.starObj = Stars(b.m_BoardObj.transform);
			Fill(p);
			Wire(p.gameObject, p, "OnPowerUpButton");
			Localized(b);
		});
		rb.unlockInfinityBoardPrefab = Notice<UnlockInfinityBoard>("UnlockInfinityBoard", Localized);
		// The review board has no localized message, only its three buttons plus the close button
		// that Notice adds.
		rb.reviewBoardPrefab = Notice<ReviewBoard>("ReviewBoard", b => Buttons(b, "OnRateButton", "OnNoThanksButton", "OnAskLaterButton"));
		// The bingo notice is the only notice given a tag, "PlayBingoBoard".
		rb.playBingoBoardPrefab = Notice<PlayBingoBoard>("PlayBingoBoard", b => {
			Localized(b);
			Buttons(b, "OnPlayBingo");
		}, "PlayBingoBoard");
		rb.joinRanknigBoardPrefab = Notice<JoinRankingBoard>("JoinRankingBoard", b => {
			Localized(b);
			Buttons(b, "OnRankingButton");
		});
		rb.rankingBoardPrefab = Prefab<RankingBoard>("RankingBoard", null, r => {
			// the child boards find the RankingBoard as their parent
			var privacy = Child<PrivacyPolicyBoard>(r, "PrivacyPolicyBoard");
			Buttons(privacy, "OnJoinButton", "OnMoreInfoButton");
			r.m_PrivacyPolicyBoardObj = privacy.gameObject;
			var moreInfo = Child<MoreInfoBoard>(r, "MoreInfoBoard");
			Buttons(moreInfo, "OnMailButton");
			r.m_MoreInfoBoardObj = moreInfo.gameObject;
			var entry = Child<EntryNameBoard>(r, "EntryNameBoard");
			Buttons(entry, "OnEntryButton");
			r.m_EntryNameBoardObj = entry.gameObject;
			// The loop makes 36 keys, A to Z then 0 to 9, each typing its own character. KeyBack,
			// with an empty character, is the 37th key.
			foreach (char ch in "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789") Key(entry, "Key" + ch, ch.ToString());
			Key(entry, "KeyBack", "");
			var score = Child<ScoreRankingBoard>(r, "ScoreRankingBoard");
			// Each rank row is instantiated from this RankObj prefab.
			score.m_RankObjPrefab = Prefab<RankObj>("RankObj").gameObject;
			Buttons(score, "OnShareButton", "OnChangeNameBoard");
			r.m_ScoreRankingBoardObj = score.gameObject;
			Buttons(r, "OnCloseButton");
		}).gameObject;
	}

	/// <summary>A notice board prefab: the board (scaled in and out) with its close button.</summary>
	static GameObject Notice<T>(string name, Action<T> wire, string tag = null) where T : NoticeBoard =>
		Prefab<T>(name, tag, b => {
			// Notice creates m_BoardObj with the close button inside it, then runs the caller's
			// wire, and wires OnCloseButton last.
			b.m_BoardObj = Child<RectTransform>(b, "m_BoardObj").gameObject;
			b.m_CloseButtonObj = Child<RectTransform>(b.m_BoardObj.transform, "m_CloseButtonObj").gameObject;
			wire?.Invoke(b);
			Buttons(b, "OnCloseButton");
		}).gameObject;

	/// <summary>The board's message in each language (NoticeBoardLocalize).</summary>
	static void Localized(Component board) => Fill(Child<NoticeBoardLocalize>(board, "message"));

	/// <summary>An English and a localized label on parent.</summary>
	static void Labels(GameObject parent, string name, out GameObject en, out GameObject local)
	{
		// For name "best", this creates bestText and bestTextLocal under parent.
		en = Child<Text>(parent.transform, name + "Text").gameObject;
		local = Child<Text>(parent.transform, name + "TextLocal").gameObject;
	}

	/// <summary>A key of the name-entry keyboard.</summary>
	static void Key(EntryNameBoard board, string name, string character)
	{
		var k = Child<EntryNameInputButton>(board, name);
		k.m_ButtonCharacter = character;
		// Each key points back at the entry board's GameObject.
		k.m_EntryNameBoardObj = board.gameObject;
		Fill(k);
		// An empty character makes the key a back key; any other character types itself.
		Wire(k.gameObject, k, character == "" ? "OnBackButton" : "OnInputButton");
	}
}
