/*
 * Runs the end-of-round result screen: it fills the score, level and coin displays from a
 * ResultInfo, slides the board in, and then waits for the award, game-level, fort-level and
 * coin-doubling animations to report back before it shows any queued notice boards. Notices sit in
 * a fixed ten-slot table and are shown one at a time in index order. When none is pending, the
 * mask is removed and the action buttons appear. Update polls pairs of flags that are set by the
 * slide-in and by completion callbacks. Progress, coins and counters are saved to PlayerPrefs as
 * they change. The ranking button drives a save, get and top-rankers message chain whose success
 * and failure callbacks return here.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using PathologicalGames;
using TMPro;

public class ResultBoard : MonoBehaviour {

	public GameObject		gameLevelUpBoardPrefab;
	public GameObject		fortLevelUpBoardPrefab;
	public GameObject		maskBGPrefab;
	public GameObject		shareBoardPrefab;
	public GameObject		needPowerNoticeBoardPrefab;
	public GameObject		needPowerBoardPrefab;
	public GameObject		unlockInfinityBoardPrefab;
	public GameObject		reviewBoardPrefab;
	public GameObject		playBingoBoardPrefab;
	public GameObject		rankingBoardPrefab;
	public GameObject		joinRanknigBoardPrefab;

	public GameObject		stageLevelTextObj;
	public TextMeshProUGUI	stageLevelText;
	public GameObject		stageLevelTextLocalObj;
	public Text				stageLevelLocalText;

	public GameObject		bestScoreTextObj;
	public TextMeshProUGUI	bestScoreText;

	public GameObject		shareButtonObj;
	public GameObject		rankingButtonObj;
	public GameObject		powerUpButtonObj;
	public GameObject		goTitleButtonObj;
	public GameObject		retryButtonObj;

	public TextMeshProUGUI	scoreText;

	public GameObject		awardsObj;
	public GameObject		gameLevelObj;
	public GameObject		fortLevelObj;
	public GameObject		coinObj;

	public TextMeshProUGUI	getCoinText;
	public TextMeshProUGUI	totalCoinText;
	public GameObject		adsButtonObj;
	public GameObject		countdownClockObj;
	public GameObject		nextLevelButtonObj;
	public GameObject		levelInfinityButtonObj;
		
	/// <summary>
	/// Set only when this result first clears stage 30, so the infinity button gets a one-time
	/// scale pop when the buttons appear.
	/// </summary>
	private bool			onFirstInfinityButton = false;
	public GameObject		levelInfinityImageObj;

	public RawImage			heroImage;

	/// <summary>
	/// Delay before the first notice board appears. CheckReservNotice sets it to 0 after the first
	/// board, so later boards show at once.
	/// </summary>
	private float			dispBoardWaitTime = 0.3f;
	/// <summary>
	/// Passed to the ranking board. Stays true until the first top-rankers fetch succeeds.
	/// </summary>
	private bool			onFirstDispRank = true;
	/// <summary>
	/// Every board, mask and dialog created here is parented under this canvas.
	/// </summary>
	private RectTransform	canvasParent;
	private ResultInfo		resultInfo;

	/// <summary>
	/// Ten slots, recreated in DispResult. A slot with type 0 is empty; end 0 means pending and end
	/// 1 means already shown.
	/// </summary>
	private NoticeBoardInfo[]	reserveBoardTable;
	/// <summary>
	/// Next free slot for ReservNoticeBoard. Reservations past the last slot are dropped.
	/// </summary>
	private int				reserveTableIndex;
	/// <summary>
	/// Shared backdrop behind notice boards. It is created once and destroyed when no notice is
	/// left.
	/// </summary>
	private GameObject		maskBGObj;
	/// <summary>
	/// False while coins are being doubled. The result buttons ignore presses until the count-up
	/// finishes.
	/// </summary>
	private bool			onButton = true;
	private GameObject		rankingBoardObj;
	
	/// <summary>
	/// Completion flags polled by Update. The notice queue starts only after the game-level,
	/// fort-level and doubling flags are all set, and doubling waits for the awards flag.
	/// </summary>
	private bool			onEndResultAwards;
	private bool			onEndAddGameLevel;
	private bool			onEndAddFortLevel;
	private bool			onAddDoubleupCoins;
	private bool			onEndDoubleupCoins;
	private bool			onCheckFirstReserv;
	private bool			onCheckDoubleupCoins;
	private bool            onNewLevel;
	
	/// <summary>
	/// Count-up state: the base coins, the doubled target and the target total, which caps the
	/// display each frame.
	/// </summary>
	private float			addCoinTimer;
	private int				getCoins;
	private int				checkGetCoins;
	private int				checkTotalCoins;


	/// <summary>
	/// Keeps the need-power notice to a single reservation per result, even when a hero change
	/// re-runs the check.
	/// </summary>
	private bool			onNeedPowerBoard;

	void Awake() {
		// Requires an object tagged Canvas in the scene, or GetComponent fails here.
		canvasParent = GameObject.FindWithTag ("Canvas").GetComponent<RectTransform>();

		// Every action button stays hidden until CheckReservNotice finds no pending notice.
		shareButtonObj.SetActive(false);
		rankingButtonObj.SetActive(false);
		adsButtonObj.SetActive(false);
		powerUpButtonObj.SetActive(false);
		goTitleButtonObj.SetActive(false);
		nextLevelButtonObj.SetActive(false);
		levelInfinityButtonObj.SetActive(false);
		retryButtonObj.SetActive(false);    
	}
	
	void Update() {
		// Runs only once: the flag is cleared before the queue is started. Later notices are shown
		// through further CheckReservNotice calls.
		if (onCheckFirstReserv && onEndAddGameLevel && onEndAddFortLevel && onEndDoubleupCoins) {
			onCheckFirstReserv = false;
			CheckReservNotice();
		}
		// Awards must finish first, because EndResultAwards adds their coins to resultInfo.coin.
		// That amount is the base that gets doubled.
		if (onCheckDoubleupCoins && onEndResultAwards) {
			onCheckDoubleupCoins = false;
			// Without doubling, or with zero coins, the doubling step is marked done at once so
			// the notice queue is not blocked.
			if ((ApplicationController.doubleCoins == Const.DoubleCoins.DOUBLE_COINS_ON) && (resultInfo.coin > 0)) {
				Transform transformFxDoubleCoins = PoolManager.Pools ["Effect"].prefabs ["FX_DoubleCoins"];
				PoolManager.Pools ["Effect"].Spawn (transformFxDoubleCoins, new Vector3(-3.2f, 2.0f, 9.3f), Quaternion.identity);
				StartCoroutine(WaitDoubleupCoins(1.0f));
			}
			else {
				onEndDoubleupCoins = true;
			}
		}

		if (onAddDoubleupCoins) {
			addCoinTimer += Time.deltaTime;
			// At one second or more, the exact targets are written and the doubled total is
			// persisted. Buttons are enabled again and the doubling step is marked done.
			if (addCoinTimer >= 1.0f) {
				onAddDoubleupCoins = false;
				// Before the final frame, ApplicationController.coinCount has not changed; only
				// the text counts up.
				resultInfo.coin = checkGetCoins;
				getCoinText.text = "x " + resultInfo.coin.ToString();
				ApplicationController.coinCount = checkTotalCoins;
				PlayerPrefs.SetInt(Const.PlayerPrefsKey.CoinCount, ApplicationController.coinCount);
				PlayerPrefs.Save();
				totalCoinText.text = "x " + ApplicationController.coinCount.ToString();
				onButton = true;
				onEndDoubleupCoins = true;
			}
			else {
				// The added part grows linearly over one second. For example, with getCoins 40 at
				// t = 0.5, addCoinBase is 20, the display shows 60, and the total shows coinCount
				// + 20, each capped at its target.
				int addCoinBase = Mathf.FloorToInt(getCoins * addCoinTimer);
				int getCoin = getCoins + addCoinBase;
				if (getCoin > checkGetCoins) {
					getCoin = checkGetCoins;
				}
				getCoinText.text = "x " + getCoin.ToString();

				int totalCoin = ApplicationController.coinCount + addCoinBase;
				if (totalCoin > checkTotalCoins) {
					totalCoin = checkTotalCoins;
				}
				totalCoinText.text = "x " + totalCoin.ToString();
			}
		}
	}

	/// <summary>
	/// Blocks buttons, waits for the effect, then sets the count-up targets. The doubled amount
	/// equals the current coins: 40 coins give checkGetCoins 80 and raise the total by 40. Setting
	/// onAddDoubleupCoins last starts the animation in Update.
	/// </summary>
	private IEnumerator WaitDoubleupCoins(float _waitSec) {
		onButton = false;
		yield return new WaitForSeconds(_waitSec);
		getCoins = resultInfo.coin;
		checkGetCoins = getCoins * 2;
		checkTotalCoins = ApplicationController.coinCount + getCoins;
		addCoinTimer = 0.0f;
		onAddDoubleupCoins = true;
	}

	/// <summary>
	/// Entry point for a finished round. The table must exist before the clear-stage save, the
	/// bingo and review checks and the need-power check, because each of them may write into it.
	/// The two-step iTween move ends in ResultBoardMoveComplete, which starts the polling in
	/// Update.
	/// </summary>
	public void DispResult (ResultInfo _resultInfo) {	
		resultInfo = _resultInfo;

		DispHeroCharacter ();

		reserveBoardTable = new NoticeBoardInfo[10];
		for (int index = 0; index < reserveBoardTable.Length; index++) {
			reserveBoardTable [index] = new NoticeBoardInfo ();
		}

		if (_resultInfo.onClear) {
			SaveClearStageProc ();
		}

		// A bingo notice is queued when the bingo bullet count rose during the round.
		if (ApplicationController.bingoBullet > _resultInfo.bingoBulletAtStart) {
			NoticeBoardInfo noticeBoradInfo = new NoticeBoardInfo ();
			noticeBoradInfo.type = Const.NoticeBoardType.PlayBingoBoard;
			noticeBoradInfo.level = 0;
			noticeBoradInfo.end = 0;
			ReservNoticeBoard (noticeBoradInfo);
		}

		// Infinity mode shows the best score and no awards. It marks the awards step done at once,
		// since no ResultAwards callback will come.
		if (ApplicationController.levelInfinity == Const.LevelInfinity.SELECT) {
			SetStageLevelTextInfinity();
			levelInfinityImageObj.SetActive (true);
			scoreText.text = _resultInfo.score.ToString ();
			bestScoreTextObj.SetActive(true);
			bestScoreText.text = ApplicationController.bestScore.ToString();
			awardsObj.SetActive(false);
			onEndResultAwards = true;
		}
		else {
			SetStageLevelTextLevel();
			levelInfinityImageObj.SetActive (false);
			scoreText.text = _resultInfo.score.ToString ();
			bestScoreTextObj.SetActive(false);
			rankingButtonObj.SetActive(false);
			awardsObj.SetActive(true);
			awardsObj.GetComponent<ResultAwards>().DispInitResultAwards();
		}

		DispReviewBoard ();

		gameLevelObj.GetComponent<ResultGameLevel>().DispInitGameLevel (resultInfo);
		fortLevelObj.GetComponent<ResultFortLevel>().DispInitFortLevel (resultInfo);
		coinObj.GetComponent<ResultCoin>().DispCoin (resultInfo);
		CheckToDispNeedPowerBoard ();

		// Moves the board to y = -10 over 0.3 s, then FirstMoveComplete moves it to 0 over 0.1 s.
		iTween.MoveTo (this.gameObject, iTween.Hash ("position", new Vector3(0.0f, -10.0f, 0.0f), "time", 0.3f, "easeType", iTween.EaseType.linear , "isLocal", true , "oncomplete" , "FirstMoveComplete" , "oncompletetarget" , this.gameObject));
	}

	/// <summary>
	/// Loads the selected hero's texture from Resources by the path GetCharacterInfo returns.
	/// </summary>
	private void DispHeroCharacter() {
		GetCharacterInfo getCharacterInfo = new GetCharacterInfo ();
		string textureRes = getCharacterInfo.CharacterTexture (ApplicationController.selectPlayerNo);
		heroImage.texture = Resources.Load (textureRes) as Texture;
	}

	private void FirstMoveComplete () {
		iTween.MoveTo (this.gameObject, iTween.Hash ("position", new Vector3(0.0f, 0.0f, 0.0f), "time", 0.1f, "easeType", iTween.EaseType.linear , "isLocal", true , "oncomplete" , "ResultBoardMoveComplete" , "oncompletetarget" , this.gameObject));
	}

	/// <summary>
	/// Acts only when this stage is higher than the saved clear level, so replaying an old stage
	/// changes nothing. onNewLevel later lets the title button advance the stage.
	/// </summary>
	private void SaveClearStageProc() {
		if (ApplicationController.clearStageLevel < ApplicationController.stageLevel) {
			onNewLevel = true;
			ApplicationController.clearStageLevel = ApplicationController.stageLevel;
			PlayerPrefs.SetInt (Const.PlayerPrefsKey.ClearStageLevel, ApplicationController.clearStageLevel);
			PlayerPrefs.Save ();

			// Clearing stage 30 for the first time opens infinity mode, saves it, and queues the
			// unlock notice.
			if (ApplicationController.stageLevel == 30) {
				onFirstInfinityButton = true;
				ApplicationController.levelInfinity = Const.LevelInfinity.OPEN;
				PlayerPrefs.SetInt (Const.PlayerPrefsKey.LevelInfinity, ApplicationController.levelInfinity);
				PlayerPrefs.Save ();

				NoticeBoardInfo noticeBoradInfo = new NoticeBoardInfo ();
				noticeBoradInfo.type = Const.NoticeBoardType.UnlockInfinityBoard;
				noticeBoradInfo.level = 0;
				noticeBoradInfo.end = 0;
				ReservNoticeBoard (noticeBoradInfo);
			}
		}
	}

	/// <summary>
	/// Called from DispResult and again when the hero changes. After a reservation it returns
	/// early.
	/// </summary>
	private void CheckToDispNeedPowerBoard() {
		if (onNeedPowerBoard) {
			return;
		}

		if (ApplicationController.playerLevel [ApplicationController.selectPlayerNo] >= Const.Player.MAX_LEVEL) {
			return;
		}

		// After a clear, the notice appears only when the coins cover the next level-up price in
		// levelupCoinTable for the hero's current level.
		if (resultInfo.onClear == true) {
			int nowCoinCount = ApplicationController.coinCount;
			if (ApplicationController.levelupCoinTable [ApplicationController.playerLevel [ApplicationController.selectPlayerNo]] > nowCoinCount) {
				return;
			}
			DispNeedPowerBoard();
		}
		else {
			// After a failure, the counter climbs from 0 to 5. The next failure resets it to 0 and
			// shows the notice, so starting from 0 it appears on the sixth failure. The counter is
			// saved on every failure.
			if (ApplicationController.needPowerCount < 5) {
				ApplicationController.needPowerCount += 1;
			} else {
				ApplicationController.needPowerCount = 0;
	
				DispNeedPowerBoard ();
			}

			PlayerPrefs.SetInt (Const.PlayerPrefsKey.NeedPowerCount, ApplicationController.needPowerCount);
			PlayerPrefs.Save ();
		}
	}

	/// <summary>
	/// Writes the last slot directly instead of appending. Because the scan goes in index order,
	/// this notice comes after those already queued. A hero change made after the queue has emptied
	/// is shown only if CheckReservNotice scans again.
	/// </summary>
	private void DispNeedPowerBoard () {
		onNeedPowerBoard = true;
		int lastArrayNo = reserveBoardTable.Length - 1;
		reserveBoardTable [lastArrayNo].type = Const.NoticeBoardType.NeedPowerBoard;
		reserveBoardTable [lastArrayNo].level = 0;
		reserveBoardTable [lastArrayNo].end = 0;
	}

	/// <summary>
	/// Once the review flag is on, counting stops. Otherwise every result adds one, and the
	/// fifteenth queues the review notice and resets the count.
	/// </summary>
	private void DispReviewBoard () {
		if (ApplicationController.reviewOn == Const.Review.REVIEW_ON) {
			return;
		}

		ApplicationController.reviewCount++;
		if (ApplicationController.reviewCount >= 15) {
			ApplicationController.reviewCount = 0;

			NoticeBoardInfo noticeBoradInfo = new NoticeBoardInfo ();
			noticeBoradInfo.type = Const.NoticeBoardType.ReviewBoard;
			noticeBoradInfo.level = 0;
			noticeBoradInfo.end = 0;
			ReservNoticeBoard (noticeBoradInfo);
		}

		PlayerPrefs.SetInt (Const.PlayerPrefsKey.ReviewCount, ApplicationController.reviewCount);
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// Reached when the slide-in ends. Setting both check flags hands control to Update. Enemies
	/// left from the round are destroyed, and the award, level and fort animations start; their
	/// End* callbacks set the flags Update waits on.
	/// </summary>
	private void ResultBoardMoveComplete () {
		onCheckFirstReserv = true;
		onCheckDoubleupCoins = true;
		GameObject[] enemyObjs = GameObject.FindGameObjectsWithTag ("Enemy");
		for (int index = 0; index < enemyObjs.Length; index++) {
			GameObject.Destroy (enemyObjs [index]);
		}

		if (ApplicationController.levelInfinity != Const.LevelInfinity.SELECT) {
			awardsObj.GetComponent<ResultAwards>().DispResultAwards (resultInfo);
		}

		gameLevelObj.GetComponent<ResultGameLevel>().DispGameLevel ();
		fortLevelObj.GetComponent<ResultFortLevel>().DispFortLevel ();

		GameObject.FindWithTag ("AudioController").SendMessage ("MusicFadeout");
	}

	/// <summary>
	/// Copies the fields into the next slot rather than storing the passed object. Nothing is
	/// queued once all ten slots are used.
	/// </summary>
	public void ReservNoticeBoard (NoticeBoardInfo _noticeBoardInfo) {
		if (reserveTableIndex <= (reserveBoardTable.Length - 1)) {
			reserveBoardTable [reserveTableIndex].type = _noticeBoardInfo.type;
			reserveBoardTable [reserveTableIndex].level = _noticeBoardInfo.level;
			reserveBoardTable [reserveTableIndex].end = _noticeBoardInfo.end;
			reserveTableIndex += 1;			
		}
	}

	/// <summary>
	/// Shows the first pending board and returns; it must be called again to show the next one.
	/// When no board is pending, the screen is finalized with the mask removed and the buttons
	/// shown.
	/// </summary>
	public void CheckReservNotice() {
		bool foundFlag = false;
		for (int index = 0; index < reserveBoardTable.Length; index++) {
			if ((reserveBoardTable [index].type != 0) && (reserveBoardTable [index].end == 0)) {
				foundFlag = true;
				reserveBoardTable [index].end = 1;
				// StartCoroutine runs up to the first yield right away, so the coroutine waits on
				// the value from before the reset: 0.3 s for the first board, 0 for later ones.
				StartCoroutine(DispNoticeBoardProc(reserveBoardTable[index]));
				dispBoardWaitTime = 0;
				break;
			}
		}
		if (foundFlag) {
			return;
		}

		if (maskBGObj != null) {
			Destroy (maskBGObj);
		}
		shareButtonObj.SetActive(true);
		powerUpButtonObj.SetActive(true);
		goTitleButtonObj.SetActive(true);
		retryButtonObj.SetActive(true);
		
		// The ad button appears only when ads are initialized and a rewarded video is ready.
		if (Advertisement.isInitialized) {
			if (Advertisement.IsReady ("rewardedVideo")) {
				adsButtonObj.SetActive(true);
			}
			else {
				adsButtonObj.SetActive(false);
			}
		}
		else {
			adsButtonObj.SetActive(false);
		}

		// After a clear, stages below 30 offer the next level, and stage 30 offers infinity mode.
		// Without a clear, infinity mode offers its button again.
		if (resultInfo.onClear) {
			if (ApplicationController.stageLevel < 30) {
				nextLevelButtonObj.SetActive(true);
			}
			else if (ApplicationController.stageLevel == 30) {
				levelInfinityButtonObj.SetActive (true);
				if (onFirstInfinityButton) {
	                levelInfinityButtonObj.transform.localScale = new Vector3 (1.5f, 1.5f, 1.5f);
					iTween.ScaleTo (levelInfinityButtonObj, iTween.Hash ("scale", new Vector3 (1.0f, 1.0f, 1.0f), "time", 0.2f, "easeType", iTween.EaseType.linear , "isLocal", true));
				}
			}
		}
		else if (ApplicationController.levelInfinity == Const.LevelInfinity.SELECT) {
			levelInfinityButtonObj.SetActive(true);
		}

		AdsStartCountDown();

		// Ranking needs infinity mode, a best score above 0 and some network reachability.
		if ((ApplicationController.levelInfinity == Const.LevelInfinity.SELECT) && (ApplicationController.bestScore > 0) &&
		    (Application.internetReachability != NetworkReachability.NotReachable)) {
			rankingButtonObj.SetActive(true);

			// The join-ranking guide is shown once: its tip is marked done and saved before the
			// board is created.
			if ((ApplicationController.helpTips [Const.HelpTips.FIRST_RANKING] == Const.HelpTips.UNDONE) && (ApplicationController.helpTips [Const.HelpTips.FIRST_RANKING_GUIDE] == Const.HelpTips.UNDONE)) {
				
				ApplicationController.helpTips [Const.HelpTips.FIRST_RANKING_GUIDE] = Const.HelpTips.DONE;
				SavePlayerPrefs savePlayerPrefs = new SavePlayerPrefs ();
				savePlayerPrefs.HelpTips ();
				GameObject joinRankingBoardObj = Instantiate(joinRanknigBoardPrefab);
				joinRankingBoardObj.transform.SetParent(canvasParent, false);
				joinRankingBoardObj.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);

				// The ad countdown started just above is stopped while the guide board covers the
				// screen.
				AdsStopCountDown();
			}
		}
	}

	/// <summary>
	/// Starts the countdown only while the ad button is visible. EndCountDown hides the button when
	/// the countdown runs out.
	/// </summary>
	public void AdsStartCountDown() {
		if (adsButtonObj.activeSelf) {
			countdownClockObj.SendMessage ("StartCountDown");
		}
	}

	/// <summary>
	/// Waits, makes sure the mask exists, then creates the board for the slot's type. Only the
	/// game-level board receives the slot's level. A type matching no branch shows only the mask.
	/// </summary>
	private IEnumerator DispNoticeBoardProc(NoticeBoardInfo _noticeBoardInfo) {
		yield return new WaitForSeconds(dispBoardWaitTime);

		DispMaskBG ();
		
		if (_noticeBoardInfo.type == Const.NoticeBoardType.GameLevelBoard) {
			GameObject gameLevelUpBoardObj = Instantiate (gameLevelUpBoardPrefab);
			gameLevelUpBoardObj.transform.SetParent (canvasParent, false);
			gameLevelUpBoardObj.transform.localPosition = new Vector3 (0.0f, 0.0f, 0.0f);
			gameLevelUpBoardObj.SendMessage ("DispGameLevelUpBoard", _noticeBoardInfo.level);
		} else if (_noticeBoardInfo.type == Const.NoticeBoardType.FortLevelBoard) {
			GameObject fortLevelUpBoardObj = Instantiate (fortLevelUpBoardPrefab);
			fortLevelUpBoardObj.transform.SetParent (canvasParent, false);
			fortLevelUpBoardObj.transform.localPosition = new Vector3 (0.0f, 0.0f, 0.0f);
		} else if (_noticeBoardInfo.type == Const.NoticeBoardType.NeedPowerBoard) {
			DispNeedPowerNoticeBoardProc ();
		} else if (_noticeBoardInfo.type == Const.NoticeBoardType.UnlockInfinityBoard) {
			GameObject unlockInfinityBoardObj = Instantiate (unlockInfinityBoardPrefab);
			unlockInfinityBoardObj.transform.SetParent (canvasParent, false);
			unlockInfinityBoardObj.transform.localPosition = new Vector3 (0.0f, 0.0f, 0.0f);
		} else if (_noticeBoardInfo.type == Const.NoticeBoardType.ReviewBoard) {
			GameObject reviewBoardObj = Instantiate (reviewBoardPrefab);
			reviewBoardObj.transform.SetParent (canvasParent, false);
			reviewBoardObj.transform.localPosition = new Vector3 (0.0f, 0.0f, 0.0f);
		} else if (_noticeBoardInfo.type == Const.NoticeBoardType.PlayBingoBoard) {
			GameObject playBingoBoardObj = Instantiate (playBingoBoardPrefab);
			playBingoBoardObj.transform.SetParent (canvasParent, false);
			playBingoBoardObj.transform.localPosition = new Vector3 (0.0f, 0.0f, 0.0f);
		}
	}

	private void DispNeedPowerNoticeBoardProc() {
		GameObject needPowerNoticeBoardObj = Instantiate (needPowerNoticeBoardPrefab);
		needPowerNoticeBoardObj.transform.SetParent(canvasParent, false);
		needPowerNoticeBoardObj.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
	}

	/// <summary>
	/// Created only when missing, so several notices in a row share one backdrop.
	/// </summary>
	private void DispMaskBG () {
		if (maskBGObj == null) {
			maskBGObj = Instantiate (maskBGPrefab);
			maskBGObj.transform.SetParent (canvasParent, false);
			maskBGObj.transform.localPosition = new Vector3 (0.0f, 0.0f, 0.0f);
		}
	}

	/// <summary>
	/// The award coins are added before the doubling check reads resultInfo.coin.
	/// </summary>
	public void EndResultAwards(int _addCoins) {
		resultInfo.coin += _addCoins;
		onEndResultAwards = true;
	}

	public void EndAddGameLevel() {
		onEndAddGameLevel = true;
	}

	public void EndAddFortLevel() {
		onEndAddFortLevel = true;
	}

	public void EndCountDown() {
		adsButtonObj.SetActive(false);
	}

	public void DispTotalCoin() {
		totalCoinText.text = "x " + ApplicationController.coinCount.ToString();
	}

	/// <summary>
	/// Reloads the hero picture and re-runs the need-power check for the newly selected hero.
	/// </summary>
	public void ChangeHeroCharacter() {
		DispHeroCharacter ();
		CheckToDispNeedPowerBoard ();
	}

	/// <summary>
	/// Adds 10000 to both the round's coins and the saved total, then refreshes both labels.
	/// </summary>
	private void UnlockInfinityReward() {
		int unlockInfinityReward = 10000;
		resultInfo.coin += unlockInfinityReward;
		getCoinText.text = "x " + resultInfo.coin.ToString();
		ApplicationController.coinCount += unlockInfinityReward;
		PlayerPrefs.SetInt(Const.PlayerPrefsKey.CoinCount, ApplicationController.coinCount);
		PlayerPrefs.Save();
		totalCoinText.text = "x " + ApplicationController.coinCount.ToString();
	}

	/// <summary>
	/// The button is hidden first, so it cannot be pressed again while the ad plays.
	/// </summary>
	public void OnAdsButton() {
		adsButtonObj.SetActive(false);

		if (Advertisement.isInitialized) {
			if (Advertisement.IsReady ("rewardedVideo")) {
				ShowOptions options = new ShowOptions{ resultCallback = HandleShowResult };
				Advertisement.Show ("rewardedVideo", options);
			}
		}
	}

	/// <summary>
	/// Only a finished ad doubles coins. Its longer 2 s wait runs the same count-up as automatic
	/// doubling. A skipped or failed ad is only logged.
	/// </summary>
	private void HandleShowResult (ShowResult result) {
		switch (result) {
		case ShowResult.Finished:
			Debug.Log ("The ad was successfully shown.");

			Transform transformFxDoubleCoins = PoolManager.Pools ["Effect"].prefabs ["FX_DoubleCoins"];
			PoolManager.Pools ["Effect"].Spawn (transformFxDoubleCoins, new Vector3(-3.2f, 2.0f, 9.3f), Quaternion.identity);
			StartCoroutine(WaitDoubleupCoins(2.0f));
			break;
		case ShowResult.Skipped:
			Debug.Log ("The ad was skipped before reaching the end.");
			break;
		case ShowResult.Failed:
			Debug.LogError ("The ad failed to be shown.");
			break;
		}
	}

	/// <summary>
	/// Each result button checks onButton, so presses during the coin count-up do nothing.
	/// </summary>
	public void OnPowerUpButton() {
		if (!onButton) {
			return;
		}

		AdsStopCountDown();
		DispNeedPowerBoardProc();
	}

	private void AdsStopCountDown() {
		if (adsButtonObj.activeSelf) {
			countdownClockObj.SendMessage ("StopCountDown");
		}
	}
	
	private void DispNeedPowerBoardProc () {
		GameObject needPowerBoardObj = Instantiate (needPowerBoardPrefab);
		needPowerBoardObj.transform.SetParent (canvasParent, false);
		needPowerBoardObj.transform.localPosition = new Vector3 (0.0f, 0.0f, 0.0f);
	}

	public void OnShareButton() {
		if (!onButton) {
			return;
		}

		AdsStopCountDown ();
		DispShareBoard(Const.ShareType.SCORE);
	}

	public void DispShareBoard(int _type) {
		GameObject shareBoardObj = Instantiate(shareBoardPrefab);
		shareBoardObj.transform.SetParent(canvasParent, false);
		shareBoardObj.SendMessage ("SetShareType", _type);

	}

	/// <summary>
	/// After a new clear, leaving to the title either selects infinity mode (stage 30) or saves the
	/// next stage number.
	/// </summary>
	public void OnGoTitleButton () {
		if (!onButton) {
			return;
		}

		if (onNewLevel) {
			if (ApplicationController.stageLevel == 30) {
				ApplicationController.levelInfinity = Const.LevelInfinity.SELECT;
				PlayerPrefs.SetInt (Const.PlayerPrefsKey.LevelInfinity, ApplicationController.levelInfinity);
				PlayerPrefs.Save();
			} else {
				ApplicationController.stageLevel++;
				PlayerPrefs.SetInt (Const.PlayerPrefsKey.StageLevel, ApplicationController.stageLevel);
				PlayerPrefs.Save ();
			}
		}

		GameObject.FindWithTag ("GameController").SendMessage ("DispTitleProc");
	}

	public void OnRetryButton () {
		if (!onButton) {
			return;
		}

		// Restarts the game at the current stage.
		GameObject.Find ("GameplayController").SendMessage ("GameStart");
	}

	public void OnNextLevelButton () {
		if (!onButton) {
			return;
		}

		// The next stage number is saved before the restart.
		ApplicationController.stageLevel++;
		PlayerPrefs.SetInt(Const.PlayerPrefsKey.StageLevel, ApplicationController.stageLevel);
		PlayerPrefs.Save();
		GameObject.Find ("GameplayController").SendMessage ("GameStart");
	}

	public void OnLevelInfinityButton () {
		if (!onButton) {
			return;
		}
		// Saves infinity mode as selected, then restarts the game.
		ApplicationController.levelInfinity = Const.LevelInfinity.SELECT;
		PlayerPrefs.SetInt (Const.PlayerPrefsKey.LevelInfinity, ApplicationController.levelInfinity);
		PlayerPrefs.Save ();
		GameObject.Find ("GameplayController").SendMessage ("GameStart");
	}

	public void OnRankingButton () {
		if (!onButton) {
			return;
		}

		AdsStopCountDown ();
		DispRankingBoard();
	}

	/// <summary>
	/// Reuses the ranking board if it still exists and tells it whether this is the first display.
	/// </summary>
	private void DispRankingBoard () {
		InstantiateRankingBoard ();

		rankingBoardObj.SendMessage ("DispRankingBoard", onFirstDispRank);
	}

	private void InstantiateRankingBoard () {
		if (rankingBoardObj == null) {
			rankingBoardObj = Instantiate (rankingBoardPrefab);
			rankingBoardObj.transform.SetParent (canvasParent, false);
			rankingBoardObj.transform.localPosition = new Vector3 (0.0f, 0.0f, 0.0f);
		}
	}

	/// <summary>
	/// Shows a preloader that stays up until the top-rankers success or a failure callback. A user
	/// key is created and saved when it is null or a single space.
	/// </summary>
	public void GetRankingProc () {
		AndroidNativeUtility.ShowPreloader ("Connecting" , "Please wait for a little while.");

		if ((ApplicationController.userKey == " ") || (ApplicationController.userKey == null)) {
			MakeUserKey makeUserKey = new MakeUserKey();
			ApplicationController.userKey = makeUserKey.Make();
			PlayerPrefs.SetString(Const.PlayerPrefsKey.UserKey, ApplicationController.userKey);
			PlayerPrefs.Save();
		}

		// With a pending update, the best hero, round, score and name are saved first, and
		// SaveRankingSuccessful continues with GetRanking. Otherwise it fetches the ranking for
		// the best score directly.
		if (ApplicationController.updateRanking == Const.Ranking.UPDATE_ON) {
			Ranking ranking = new Ranking();
			ranking.userkey = ApplicationController.userKey;
			ranking.charaNo = ApplicationController.bestHero;
			ranking.round = ApplicationController.bestRound;
			ranking.score = ApplicationController.bestScore;
			ranking.username = ApplicationController.userName;
			ranking.rankingType = "Infinity";	// 無限編
			GameObject.FindWithTag("AWSController").SendMessage("SaveRanking", ranking);
		} else {
			GameObject.FindWithTag("AWSController").SendMessage("GetRanking", ApplicationController.bestScore);
		}

	}

	/// <summary>
	/// The second step of the chain asks for the top score rankers.
	/// </summary>
	public void GetRankingSuccessful () {
		Debug.Log("*** GetRankingSuccessful ***");
		GameObject.FindWithTag("AWSController").SendMessage("GetScoreTopRankers");
	}

	/// <summary>
	/// The last step of the chain hides the preloader and shows the score ranking.
	/// </summary>
	public void GetScoreTopRankersSuccessful () {
		Debug.Log("*** GetScoreTopRankersSuccessful ***");
		AndroidNativeUtility.HidePreloader ();
		onFirstDispRank = false;

		InstantiateRankingBoard ();
		rankingBoardObj.SendMessage("DispScoreRankingBoard");
	}

	/// <summary>
	/// Clears and saves the update flag, so the same best score is not saved again on later visits.
	/// </summary>
	public void SaveRankingSuccessful () {
		Debug.Log("*** SaveRankingSuccessful ***");
		ApplicationController.updateRanking = Const.Ranking.UPDATE_OFF;
		PlayerPrefs.SetInt (Const.PlayerPrefsKey.UpdateRanking, ApplicationController.updateRanking);
		PlayerPrefs.Save ();
		GameObject.FindWithTag("AWSController").SendMessage("GetRanking", ApplicationController.bestScore);
	}

	public void GetRankingFailed () {
		Debug.Log("*** GetRankingFailed ***");
		ServerErrorMessage ();
	}

	public void SaveRankingFailed () {
		Debug.Log("*** SaveRankingFailed ***");
		ServerErrorMessage ();
	}
	
	/// <summary>
	/// Any failure in the chain ends here: the preloader is hidden, and closing the dialog runs
	/// OnAndroidMessageClose.
	/// </summary>
	void ServerErrorMessage() {
		string title = "Server connection error";
		string message = "There was a problem with the server connection.\nPlease try again after a while.";
		AndroidNativeUtility.HidePreloader();
		AndroidMessage dialog = AndroidMessage.Create(title, message);
		dialog.ActionComplete += OnAndroidMessageClose;
	}

	/// <summary>
	/// Removes the ranking board and restarts the ad countdown that the ranking button stopped.
	/// </summary>
	void OnAndroidMessageClose(AndroidDialogResult result) {
		if (rankingBoardObj != null) {
			Destroy (rankingBoardObj);
		}
		AdsStartCountDown();
	}
	
	private void onIOSMessageClose() {
		if (rankingBoardObj != null) {
			Destroy (rankingBoardObj);
		}
		AdsStartCountDown();
	}

	/// <summary>
	/// Both label objects are hidden first, so only one stays visible. Three languages use the
	/// legacy Text object with a local prefix; all others use the TextMeshPro label.
	/// </summary>
	private void SetStageLevelTextLevel() {
		stageLevelTextObj.SetActive(false);
		stageLevelTextLocalObj.SetActive(false);
		if (ApplicationController.language == Const.Language.CHINESE_SIMPLIFIED) {
			stageLevelTextLocalObj.SetActive (true);
			stageLevelLocalText.text = "级别 " + ApplicationController.stageLevel.ToString();
		} else if (ApplicationController.language == Const.Language.CHINESE_TRADITIONAL) {
			stageLevelTextLocalObj.SetActive (true);
			stageLevelLocalText.text = "級別 " + ApplicationController.stageLevel.ToString();
		} else if (ApplicationController.language == Const.Language.KOREAN) {
			stageLevelTextLocalObj.SetActive (true);
			stageLevelLocalText.text = "레벨 " + ApplicationController.stageLevel.ToString();
		} else {
			stageLevelTextObj.SetActive (true);
			stageLevelText.text = "LEVEL " + ApplicationController.stageLevel.ToString();
		}
	}
	
	/// <summary>
	/// Same label choice as SetStageLevelTextLevel, but it shows a fixed infinity title instead of
	/// a stage number.
	/// </summary>
	private void SetStageLevelTextInfinity() {
		stageLevelTextObj.SetActive(false);
		stageLevelTextLocalObj.SetActive(false);
		if (ApplicationController.language == Const.Language.CHINESE_SIMPLIFIED) {
			stageLevelTextLocalObj.SetActive (true);
			stageLevelLocalText.text = "无限地级别";
		} else if (ApplicationController.language == Const.Language.CHINESE_TRADITIONAL) {
			stageLevelTextLocalObj.SetActive (true);
			stageLevelLocalText.text = "無限地級別";
		} else if (ApplicationController.language == Const.Language.KOREAN) {
			stageLevelTextLocalObj.SetActive (true);
			stageLevelLocalText.text = "레벨 무한대";
		} else {
			stageLevelTextObj.SetActive (true);
			stageLevelText.text = "INFINITY";
		}
	}
}
