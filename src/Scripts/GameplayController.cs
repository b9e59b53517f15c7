/*
 * Runs one play session's rules and UI. GameStart clears the field, shows the fort and player,
 * resets score, coins, fort endurance (3) and three award flags, and starts enemy spawning. During
 * play, score, rescue, damage and runaway calls change that shared state until GameClear, or
 * GameOver when endurance reaches zero, sets onResult. Either result stops spawning and
 * characters, then after three seconds shows an ad offer, an interstitial or the result board.
 * Pausing sets Time.timeScale to 0, and resuming runs a three-second countdown in real time before
 * scaled time restarts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using PathologicalGames;
using System.Linq;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class GameplayController : MonoBehaviour {
	public RectTransform canvasParent;
	public TitleController titleController;
	public GameObject gameplayUIObj;
	public TextMeshProUGUI scoreText;
	public GameObject coinTopObj;
	
	public GameObject gamePlayUIShieldObj;

	public GameObject gamePlayRoundObj;
	public GameObject roundTextObj;
	public GameObject roundTextLocalObj;
	public TextMeshProUGUI roundText;
	public Text roundLocalText;

	public GameObject watchAdsBoardPrefab;
	private GameObject watchAdsBoardObj;

	public GameObject pauseButtonObj;
	public GameObject releasePauseTimerPrefab;
	public GameObject maskBGPrefab;
	public GameObject resultBoardPrefab;
	public GameObject infiniteResultBoardPrefab;
	public GameObject pauseBoardObj;

	/// <summary>
	/// Static and shared, reset to 0 by GameStart; AddScoreProc caps it.
	/// </summary>
	public static int gameScore;
	private int getCoin;
	/// <summary>
	/// Starts each game at 3. Fort damage and helpman deaths lower it, and rescues raise it only
	/// while it is below 3. At 0 or less, GameOver runs.
	/// </summary>
	private int fortEndurance;
	private int rescueMan;
	/// <summary>
	/// Each flag is AWARD_ON at GameStart and is only switched off: AllDestroy by fort damage or a
	/// runaway enemy, NoDamage by fort damage, AllRescue by a helpman death or GameOver.
	/// </summary>
	private int awardsCheckAllDestroy;
	private int awardsCheckNoDamage;
	private int awardsCheckAllRescue;
	private GameObject maskBGObj;
	private GameObject resultBoardObj;
	private GameObject releasePauseTimerObj;
	private TextMeshProUGUI releasePauseTimerText;
	/// <summary>
	/// Set by GameClear or GameOver and cleared only in DeleteResultBoard. While set, it blocks
	/// repeat results, rescues and fort damage.
	/// </summary>
	private bool onResult;
	private bool onPause;
	/// <summary>
	/// Countdown state after unpausing. releasePauseTimer counts seconds down from 3, and
	/// lastRealTime is the realtimeSinceStartup seen on the previous frame.
	/// </summary>
	private bool onReleasePause;
	private float releasePauseTimer;
	private float lastRealTime;
	/// <summary>
	/// Snapshot taken at GameStart and passed to both result boards.
	/// </summary>
	private int bingoBulletAtStart;

	/// <summary>
	/// Coin count-up state: checkAddCoins is the final total, and getCoin keeps its old value until
	/// the animation ends.
	/// </summary>
	private float addCoinTimer;
	private bool onAddCoins;
	private int checkAddCoins;

	public GameObject gameStartObj;
	public GameObject gameClearObj;
	public GameObject gameClearTextObj;
	public GameObject gameClearTextLocalObj;
	public Text gameClearLocalText;
	public GameObject gameOverObj;
	public GameObject gameOverTextObj;
	public GameObject gameOverTextLocalObj;
	public Text gameOverLocalText;

	public GameObject scoreTextPrefab;

	/// <summary>
	/// Kept so a board shown later, after the ad offer or interstitial closes, still knows whether
	/// the game was cleared.
	/// </summary>
	private bool resultStatus;

	public AudioSource m_AudioSource;

	// Use this for initialization
	void Start () {
		gameplayUIObj.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
		// Release pause
		if(onReleasePause){
			// Time.timeScale is still 0 here, so Time.deltaTime would be 0 and real time is used
			// instead.
			float releaseDeltaTime = CalcRealDeltaTime();
			releasePauseTimer -= releaseDeltaTime;

			// Rounds up so the display reads 3, 2, 1. For example, 2.6 seconds left shows "3" and
			// 2.0 shows "2".
			int timerInt = Mathf.CeilToInt(releasePauseTimer);
			releasePauseTimerText.text = timerInt.ToString();

			if(releasePauseTimer <= 0f){
				onReleasePause = false;
				Destroy(releasePauseTimerObj);
				DeleteMaskBG();
				// Scaled time restarts before the player is told to resume.
				Time.timeScale = 1;
				GameObject.FindWithTag("Player").SendMessage("ReleasePausePlayer");
			}
		}
		// Add Coins from Watch Ads
		if(onAddCoins){
			// Scaled time, so this count-up freezes while paused.
			addCoinTimer += Time.deltaTime;
			if (addCoinTimer >= 1) {
				onAddCoins = false;
				getCoin = checkAddCoins;
				DispCoinTop(getCoin);
				if(watchAdsBoardObj != null){
					watchAdsBoardObj.SendMessage("EndAddCoins");
				}
			}else{
				// Adds 1000 coins per second, clamped to the target. With getCoin 250 and a timer
				// of 0.4, it shows 650 of a 1250 target.
				int addCoin = Mathf.FloorToInt(1000 * addCoinTimer);
				int dispCoin = getCoin + addCoin;
				if(dispCoin > checkAddCoins){
					dispCoin = checkAddCoins;
				}
				DispCoinTop(dispCoin);
			}
		}
	}

	private void AddCoinsFromWatchAds(){
		Transform effect = PoolManager.Pools["Effect"].prefabs["FX_ShinyStarsSmall"];
		PoolManager.Pools["Effect"].Spawn(effect, new Vector3(5f, 2f, 36f), Quaternion.identity);
		// The target is fixed here. getCoin is only overwritten when the one-second animation
		// ends.
		checkAddCoins = getCoin + 1000;
		addCoinTimer = 0;
		onAddCoins = true;
	}

	// calc deltaTime for unmouse pause mode
	private float CalcRealDeltaTime(){
		// Zero means no previous sample, so the first call returns 0 instead of the whole time
		// since startup. ReleasePauseGame resets it so time spent paused is not counted.
		if(lastRealTime == 0){
			lastRealTime = Time.realtimeSinceStartup;
		}
		float deltaTime = Time.realtimeSinceStartup - lastRealTime;
		lastRealTime = Time.realtimeSinceStartup;
		return deltaTime;
	}

	private void GameStart(){
		// Stops a count-up left over from the last result, which would otherwise overwrite the
		// fresh getCoin of 0.
		onAddCoins = false;
		// Runs before the fort and player are shown so objects from the previous session are gone
		// first.
		InitGamePlayField();
		SelectFort selectFort = this.gameObject.GetComponent<SelectFort>();
		selectFort.DispFort(ApplicationController.fortLevel);
		gameplayUIObj.SetActive(true);
		gameStartObj.SetActive(true);
		SelectGamePlayCharacter selectPlayerScript = this.gameObject.GetComponent<SelectGamePlayCharacter>();
		selectPlayerScript.DispPlayer(ApplicationController.selectPlayerNo);
		gameScore = 0;
		scoreText.text = gameScore.ToString();
		getCoin = 0;
		DispCoinTop(getCoin);

		// The round display exists only in infinite mode, starting at round 1.
		if(ApplicationController.levelInfinity == Const.LevelInfinity.SELECT){
			gamePlayRoundObj.SetActive(true);
			SetRoundText(1);
		}else{
			gamePlayRoundObj.SetActive(false);
		}

		fortEndurance = 3;
		rescueMan = 0;
		bingoBulletAtStart = ApplicationController.bingoBullet;
		awardsCheckAllDestroy = Const.Awards.AWARD_ON;
		awardsCheckNoDamage = Const.Awards.AWARD_ON;
		awardsCheckAllRescue = Const.Awards.AWARD_ON;
		gamePlayUIShieldObj.GetComponent<GamePlayUIShield>().DispShieldProc();
		pauseButtonObj.SetActive(true);
		GameObject[] fortGuardObjArray = GameObject.FindGameObjectsWithTag("FortGuard");
		// Guards are enabled before spawning starts.
		for(int cnt = 0; cnt < fortGuardObjArray.Length; cnt++){
			fortGuardObjArray[cnt].transform.GetComponent<FortGuard>().SetOnPlay(true);
		}
		EnemyController enemyController = this.gameObject.GetComponent<EnemyController>();
		enemyController.StartSpawnEnemy();

		// set audio volume
		GameObject.FindWithTag("AudioController").SendMessage("SetMusicVolumeValue", ApplicationController.musicVolume);
		m_AudioSource.Play();
	}

	private void InitGamePlayField(){
		// delete result board
		DeleteResultBoard();
		// delete pause board
		DeletePauseBoard();
		// delete mask bg
		DeleteMaskBG();
		// delete character
		DeleteCharacterProc();
	}

	private void DeleteCharacterProc(){
		// Objects tagged Player, ArcherDog and EnemyShadow are destroyed. The rest are returned to
		// their named pool, which must be the pool that spawned objects with that tag.
		DeleteObj("Player");
		DeleteObj("ArcherDog");
		DeleteObj("EnemyShadow");
		DeletePoolObj("Enemy", "Helpman");
		DeletePoolObj("Enemy", "DeadHelpman");
		DeletePoolObj("Enemy", "Enemy");
		DeletePoolObj("Enemy", "DeadEnemy");
		DeletePoolObj("Effect", "Effect");
		DeletePoolObj("Bullet", "Bullet");
		DeletePoolObj("Bullet", "GuardBullet");
		DeletePoolObj("Bullet", "EnemyBullet");
		DeletePoolObj("Bullet", "PoolEnemy");
		DeletePoolObj("Enemy", "ItemBox");
	}
	private void DeleteObj(string _tag){
		GameObject[] tempArray = GameObject.FindGameObjectsWithTag(_tag);
		for(int cnt=0; cnt<tempArray.Length; cnt++){
			Destroy(tempArray[cnt]);
		}
	}
	private void DeletePoolObj(string _poolName, string _tag){
		GameObject[] tempArray = GameObject.FindGameObjectsWithTag(_tag);
		for(int cnt=0; cnt<tempArray.Length; cnt++){
			PoolManager.Pools[_poolName].Despawn(tempArray[cnt].transform);
		}
	}

	// Add score field
	public void AddScoreProc (int _score, int _coin, Vector3 _pos){
		gameScore += _score;
		// Any total above 100000000 becomes 99999990, for example 100000005 → 99999990.
		if(gameScore > 100000000){
			gameScore = 99999990;
		}
		scoreText.text = gameScore.ToString();

		// Disp score text
		if(_score > 0){
			Vector2 uiPos = Vector2.zero;
			// World position → screen point → local point in canvasParent, so the label appears
			// over the scored object.
			Vector2 dispPos = RectTransformUtility.WorldToScreenPoint(Camera.main, _pos);
			RectTransformUtility.ScreenPointToLocalPointInRectangle(canvasParent, dispPos, Camera.main, out uiPos);

			Transform scorePrefab = PoolManager.Pools["Effect"].prefabs["ScoreText"];
			Transform scoreObj = PoolManager.Pools["Effect"].Spawn(scorePrefab);
			scoreObj.Find("Text").GetComponent<TextMeshProUGUI>().text = _score.ToString();
			scoreObj.transform.SetParent(canvasParent, false);
			scoreObj.transform.localPosition = uiPos;

			Vector3 movePos = uiPos;
			movePos.y += 20f;
			// The label rises 20 units in local space over 0.5 seconds.
			iTween.MoveTo(scoreObj.gameObject, iTween.Hash("position", movePos, "time", 0.5f, "easeType", iTween.EaseType.linear, "isLocal", true));
		}

		getCoin += _coin;
		DispCoinTop(getCoin);
	}

	private void UpdateDispRound(int _round){
		SetRoundText(_round);
	}

	public void AddRescuemanProc(Vector3 _pos){
		// Rescues after a result change nothing.
		if(onResult){
			return;
		}
		rescueMan += 1;
		Transform effect = PoolManager.Pools["Effect"].prefabs["FX_RescueHuman"];
		Vector3 effectPos = _pos;
		// Effects sit at height 2 and one unit nearer in z than the helpman.
		effectPos.y = 2f;
		effectPos.z -= 1;
		PoolManager.Pools["Effect"].Spawn(effect, effectPos, Quaternion.identity);

		// The cap keeps endurance at most 3.
		if(fortEndurance < 3){
			Transform shieldPlus = PoolManager.Pools["Effect"].prefabs["FX_ShieldPlus"];
			PoolManager.Pools["Effect"].Spawn(shieldPlus, effectPos, Quaternion.identity);
			fortEndurance += 1;
			gamePlayUIShieldObj.GetComponent<GamePlayUIShield>().ShieldRecovery(fortEndurance);
		}
	}

	public void DamageFortProc(Vector3 _pos){
		if(onResult){
			return;
		}
		fortEndurance -= 1;
		awardsCheckAllDestroy = Const.Awards.AWARD_OFF;
		// No Damage
		awardsCheckNoDamage = Const.Awards.AWARD_OFF;

		Transform effect = PoolManager.Pools["Effect"].prefabs["FX_BreakShield"];
		Vector3 effectPos = _pos;
		effectPos.y = 2f;
		effectPos.z -= 1;
		PoolManager.Pools["Effect"].Spawn(effect, effectPos, Quaternion.identity);

		// The camera shakes 0.3 units on x and y for half a second.
		iTween.ShakePosition(Camera.main.gameObject, iTween.Hash("x", 0.3f, "y", 0.3f, "time", 0.5f));

		gamePlayUIShieldObj.GetComponent<GamePlayUIShield>().ShieldDamage(fortEndurance);

		if(fortEndurance <= 0){
			// GameOver
			GameOver();
		}
	}

	private void GameClear(){
		// Only the first of GameClear and GameOver takes effect.
		if(onResult){
			return;
		}
		onResult = true;
		// stop spawn enemy
		EnemyController enemyController = this.gameObject.GetComponent<EnemyController>();
		enemyController.StopSpawnEnemy();

		// remove item Box
		GetRemainItemBox();
		// The pause button is hidden so a pause cannot set timeScale to 0 during the result delay.
		pauseButtonObj.SetActive(false);
		gameClearObj.SetActive(true);
		SetGameClearText();

		// stop FortGuard
		StopActionCharacter();
		// Result
		StartCoroutine(CoDispResultBoard(true));
	}

	private void GetRemainItemBox(){
		// DontRequireReceiver lets item boxes without a DestroyBulletBox method be skipped without
		// an error.
		int itemBoxCnt = GameObject.FindGameObjectsWithTag("ItemBox").Length;
		if(itemBoxCnt > 0){
			GameObject[] itemBoxArray = GameObject.FindGameObjectsWithTag("ItemBox");
			for(int cnt=0; cnt<itemBoxArray.Length; cnt++){
				itemBoxArray[cnt].SendMessage("DestroyBulletBox", SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	private void StopActionCharacter(){
		// FortGuard
		GameObject[] fortGuardObjArray = GameObject.FindGameObjectsWithTag("FortGuard");
		for(int cnt=0; cnt<fortGuardObjArray.Length; cnt++){
			fortGuardObjArray[cnt].SendMessage("SetOnPlay", false);
		}
		// ArcherDog
		GameObject[] archerDogObjArray = GameObject.FindGameObjectsWithTag("ArcherDog");
		for(int cnt=0; cnt<archerDogObjArray.Length; cnt++){
			archerDogObjArray[cnt].SendMessage("SetOnPlay", false);
		}
		// Player
		GameObject.FindWithTag("Player").SendMessage("SetOnPlay", false);
	}

	private void GameOver(){
		if(onResult){
			return;
		}
		onResult = true;
		// No Rescue GameClear
		awardsCheckAllRescue = Const.Awards.AWARD_OFF;
		// stop Enemy
		EnemyController enemyController = this.gameObject.GetComponent<EnemyController>();
		enemyController.StopSpawnEnemy();
		GetRemainItemBox();
		pauseButtonObj.SetActive(false);
		StopActionCharacter();

		gameOverObj.SetActive(true);

		SetGameOverText();

		// A positive infinite-mode score gets the round-aware board, which skips the ad counters.
		// A score of 0 uses the normal board.
		if(ApplicationController.levelInfinity == Const.LevelInfinity.SELECT){
			if(gameScore > 0){
				StartCoroutine(DispInfiniteResultBoard());
			}else{
				StartCoroutine(CoDispResultBoard(false));
			}
		}else{
			StartCoroutine(CoDispResultBoard(false));
		}
	}

	IEnumerator CoDispResultBoard(bool _onClear){
		resultStatus = _onClear;

		// WaitForSeconds uses scaled time.
		yield return new WaitForSeconds(3f);

		gameClearObj.SetActive(false);
		gameOverObj.SetActive(false);
		gamePlayUIShieldObj.GetComponent<GamePlayUIShield>().UnDispShieldProc();

		// Counted and saved on every normal result. On the sixth, if a rewarded video is ready,
		// the count resets and the watch-ads board replaces the result board until
		// CloseWatchAdsBoard. If no video is ready, the count keeps growing and is checked again
		// next time.
		ApplicationController.watchAdsCount += 1;
		SaveWatchAdsCount();

		if(ApplicationController.watchAdsCount > 5){
			if (UnityEngine.Advertisements.Advertisement.isInitialized && UnityEngine.Advertisements.Advertisement.IsReady("rewardedVideo")){
				ApplicationController.watchAdsCount = 0;
				SaveWatchAdsCount();
				watchAdsBoardObj = Instantiate(watchAdsBoardPrefab);
				watchAdsBoardObj.transform.SetParent(canvasParent, false);
				watchAdsBoardObj.transform.localPosition = new Vector3(0, 280, 0);
				yield break;
			}
		}

		// Only when CHARGE_OFF, and only at stage 18 or above or in infinite mode, is admobCount
		// raised. Every fourth counted result resets it, mutes music and shows an interstitial.
		// AdmobCloseed shows the board afterward.
		if(ApplicationController.chargeOn == Const.Charge.CHARGE_OFF){
			// Ads view
			if(ApplicationController.stageLevel >= 18
				|| ApplicationController.levelInfinity == Const.LevelInfinity.SELECT){
				ApplicationController.admobCount += 1;
				SaveAdmobCount();
				if(ApplicationController.admobCount > 3){
					ApplicationController.admobCount = 0;
					SaveAdmobCount();
					GameObject.FindWithTag("AudioController").SendMessage("MuteMusicVolume");
					GameObject.FindWithTag("AdmobController").SendMessage("ShowInterstitial");
					yield break;
				}
			}
		}

		DispMaskBG();
		DispResultBoard(resultStatus);
	}

	private void SaveWatchAdsCount(){
		// Saved at once so the counters survive a restart.
		PlayerPrefs.SetInt(Const.PlayerPrefsKey.WatchAdsCount, ApplicationController.watchAdsCount);
		PlayerPrefs.Save();
	}
	private void SaveAdmobCount(){
		PlayerPrefs.SetInt(Const.PlayerPrefsKey.AdmobCount, ApplicationController.admobCount);
		PlayerPrefs.Save();
	}

	public void CloseWatchAdsBoard(){
		DispMaskBG();
		DispResultBoard(resultStatus);
	}

	private void AdmobCloseed(){
		DispMaskBG();
		DispResultBoard(resultStatus);
	}

	private void DispMaskBG(){
		maskBGObj = Instantiate(maskBGPrefab);
		maskBGObj.transform.SetParent(canvasParent, false);
	}

	public void DispResultBoard(bool _onClear){
		resultBoardObj = Instantiate(resultBoardPrefab);
		resultBoardObj.transform.SetParent(canvasParent, false);
		// Placed at y 1200 in canvas space; ResultBoard receives a round of 0.
		resultBoardObj.transform.localPosition = new Vector3(0, 1200, 0);
		ResultInfo resultInfo = new ResultInfo(gameScore, 0, getCoin, rescueMan, bingoBulletAtStart, awardsCheckAllDestroy, awardsCheckNoDamage, awardsCheckAllRescue, _onClear);
		ResultBoard resultBoard = resultBoardObj.GetComponent<ResultBoard>();
		resultBoard.DispResult(resultInfo);
	}
	IEnumerator DispInfiniteResultBoard(){
		yield return new WaitForSeconds(3f);

		gameClearObj.SetActive(false);
		gameOverObj.SetActive(false);
		gamePlayUIShieldObj.GetComponent<GamePlayUIShield>().UnDispShieldProc();
		DispMaskBG();
		GameObject obj = Instantiate(infiniteResultBoardPrefab);
		obj.transform.SetParent(canvasParent, false);
		obj.transform.localPosition = new Vector3(0, 100, 0);
		// Unlike the normal board, this one receives the current EnemyController.dispRound and
		// always passes false for cleared.
		ResultInfo resultInfo = new ResultInfo(gameScore, EnemyController.dispRound, getCoin, rescueMan, bingoBulletAtStart, awardsCheckAllDestroy, awardsCheckNoDamage, awardsCheckAllRescue, false);
		InfiniteResultBoard infiniteResultBoard = obj.GetComponent<InfiniteResultBoard>();
		infiniteResultBoard.DispInfiniteResult(resultInfo);
	}

	public void DispTitleProc() {
		// stop spawn enemy
		EnemyController enemyController = this.gameObject.GetComponent<EnemyController>();
		// Spawning stops before the field is cleared, so no new enemies appear after cleanup.
		enemyController.StopSpawnEnemy();
		InitGamePlayField();

		// delete fort
		SelectFort selecFortScriptt = this.gameObject.GetComponent<SelectFort>();
		selecFortScriptt.DeleteFort();

		gameClearObj.SetActive(false);
		gameOverObj.SetActive(false);
		gameplayUIObj.SetActive(false);
		pauseButtonObj.SetActive(false);
		titleController.DispTitle();
		// The top counter goes back to the saved total in ApplicationController.coinCount instead
		// of this game's coins.
		DispCoinTop(ApplicationController.coinCount);

		m_AudioSource.Stop();
	}

	public void DispCoinTop(int _coin){
		coinTopObj.GetComponent<CoinTop>().SetCoinText(_coin);
	}

	private void DeleteResultBoard(){
		if(onResult == true){
			if(resultBoardObj != null){
				Destroy(resultBoardObj);
			}
			onResult = false;
		}
	}
	private void DeletePauseBoard(){
		if(onPause == true){
			// Closing the pause board here also restores scaled time.
			pauseBoardObj.SetActive(false);
			Time.timeScale = 1;
			onPause = false;
		}
	}

	private void DeleteMaskBG(){
		if(maskBGObj != null){
			Destroy(maskBGObj);
		}
	}

	private void PauseGame(){
		// Ignored while already paused or during the resume countdown.
		if(onPause){
			return;
		}
		if(onReleasePause){
			return;
		}

		onPause = true;
		GameObject.FindWithTag("Player").SendMessage("PausePlayer");
		// Freezes physics, coroutines and scaled timers until the countdown ends.
		Time.timeScale = 0;
		gameStartObj.SetActive(false);
		pauseBoardObj.SetActive(true);
		// Moves the pause board last among its siblings so it draws above the rest of the UI.
		pauseBoardObj.transform.SetAsLastSibling();
	}

	private void ReleasePauseGame(){
		// Time.timeScale stays 0 here. Update restores it after the three-second countdown.
		onPause = false;
		pauseBoardObj.SetActive(false);
		DispMaskBG();
		releasePauseTimerObj = Instantiate(releasePauseTimerPrefab);
		releasePauseTimerObj.transform.SetParent(canvasParent, false);
		releasePauseTimerObj.transform.localPosition = new Vector3(0, 140, 0);
		releasePauseTimerText = releasePauseTimerObj.GetComponent<TextMeshProUGUI>();
		releasePauseTimer = 3;
		lastRealTime = 0;
		onReleasePause = true;
	}

	// Helpman death proc
	public void DeathHelpmanProc(){
		// Lowers endurance like fort damage, without the effect or shake, and clears only the
		// all-rescue award.
		fortEndurance -= 1;
		awardsCheckAllRescue = Const.Awards.AWARD_OFF;
		gamePlayUIShieldObj.GetComponent<GamePlayUIShield>().ShieldDamage(fortEndurance);
		if(fortEndurance <= 0){
			// GameOver
			GameOver();
		}
	}
	public void RunawayEnemy(){
		awardsCheckAllDestroy = Const.Awards.AWARD_OFF;
	}

	private void SetGameClearText(){
		gameClearTextObj.SetActive(false);
		gameClearTextLocalObj.SetActive(false);
		// Chinese and Korean use a separate Text object whose string is set here. Other languages
		// show the default object and keep its existing text.
		if (ApplicationController.language == Const.Language.CHINESE_SIMPLIFIED) {
			gameClearTextLocalObj.SetActive(true);
			gameClearLocalText.text = "游戏清晰 !!!";
		} else if (ApplicationController.language == Const.Language.CHINESE_TRADITIONAL) {
			gameClearTextLocalObj.SetActive(true);
			gameClearLocalText.text = "遊戲清晰 !!!";
		} else if (ApplicationController.language == Const.Language.KOREAN) {
			gameClearTextLocalObj.SetActive(true);
			gameClearLocalText.text = "게임 클리어 !!!";
		} else {
			gameClearTextObj.SetActive(true);
		}
	}

	private void SetGameOverText(){
		gameOverTextObj.SetActive(false);
		gameOverTextLocalObj.SetActive(false);
		if (ApplicationController.language == Const.Language.CHINESE_SIMPLIFIED) {
			gameOverTextLocalObj.SetActive(true);
			gameOverLocalText.text = "游戏结束";
		} else if (ApplicationController.language == Const.Language.CHINESE_TRADITIONAL) {
			gameOverTextLocalObj.SetActive(true);
			gameOverLocalText.text = "遊戲結束";
		} else if (ApplicationController.language == Const.Language.KOREAN) {
			gameOverTextLocalObj.SetActive(true);
			gameOverLocalText.text = "게임 끝";
		} else {
			gameOverTextObj.SetActive(true);
		}
	}

	/// <summary>
	/// Infinite-mode round label. Only the default branch writes to the TextMeshPro roundText.
	/// </summary>
	private void SetRoundText(int _round){
		roundTextObj.SetActive(false);
		roundTextLocalObj.SetActive(false);
		if (ApplicationController.language == Const.Language.CHINESE_SIMPLIFIED) {
			roundTextLocalObj.SetActive(true);
			roundLocalText.text = "局 " + _round.ToString();
		} else if (ApplicationController.language == Const.Language.CHINESE_TRADITIONAL) {
			roundTextLocalObj.SetActive(true);
			roundLocalText.text = "局 " + _round.ToString();
		} else if (ApplicationController.language == Const.Language.KOREAN) {
			roundTextLocalObj.SetActive(true);
			roundLocalText.text = "라운드 " + _round.ToString();
		} else {
			roundTextObj.SetActive(true);
			roundText.text = "ROUND " + _round.ToString();
		}
	}
}
