/*
 * Animates the game level bar on the result board, mirroring the fort level script but fed by
 * score. DispInitGameLevel shows the stored level and progress and keeps the score as points to
 * add. DispGameLevel starts a one-second fill run from Update, which levels up whenever the bar
 * reaches 1. At the end the remaining points are added, game point and level are saved to
 * PlayerPrefs, and EndAddGameLevel is sent to the ResultBoard-tagged object. A level-up can also
 * unlock an entry of playerLevel.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ResultGameLevel : MonoBehaviour
{
		public Slider gameLevelSlider;
		public TextMeshProUGUI gameLevelText;
		public TextMeshProUGUI gameLevelGuideText;
		public GameObject gameLevelGuideTextObj;
		public GameObject gameLevelUpTextObj;
		public TextMeshProUGUI gameLevelUpText;
		public GameObject gameLevelUpTextLocalObj;
		public Text gameLevelUpLocalText;

		/// <summary>
		/// Levels run from 1 to 10. The nine thresholds cover levels 1 to 9, so an index of level
		/// minus one stays in range while the level is below GAME_LEVEL_MAX and at least 1.
		/// </summary>
		private const int GAME_LEVEL_MAX = 10;
		private int[] nextGameLevelPoint = new int[]{ 5000, 10000, 15000, 20000, 30000, 50000, 100000, 300000, 500000 };
		private float gameLevelTimer;
		private float gamePointSliderValue;
		private int addGamePoint;
		private float addGamePointSliderValue;
		private bool onAddGameLevelPoint;

		/// <summary>
		/// Must run before DispGameLevel: it resets the timer and running flag and stores the score
		/// that the fill adds.
		/// </summary>
		public void DispInitGameLevel (ResultInfo _resultInfo)
		{ 
				gameLevelGuideTextObj.SetActive (true);
				gameLevelUpTextObj.SetActive (false);
		gameLevelUpTextLocalObj.SetActive(false);

				gameLevelTimer = 0f;
				onAddGameLevelPoint = false;
				gameLevelGuideText.text = string.Empty;
				DispGameLevelInfoProc ();
				addGamePoint = _resultInfo.score;
		}

		/// <summary>
		/// The bar is gamePoint over the current threshold, e.g. 2500 of 5000 gives 0.5. At level
		/// 10 the bar is full and the guide text is replaced by the max-level text.
		/// </summary>
		void DispGameLevelInfoProc ()
		{
				gameLevelText.text = ApplicationController.gameLevel.ToString ();
				if (ApplicationController.gameLevel < GAME_LEVEL_MAX) {
						gamePointSliderValue = 0f;
						if (ApplicationController.gamePoint > 0) {
								int index = ApplicationController.gameLevel - 1;
								gamePointSliderValue = (float)ApplicationController.gamePoint / (float)nextGameLevelPoint [index];
						}
						gameLevelSlider.value = gamePointSliderValue;
				} else {
						gameLevelSlider.value = 1f;
						gameLevelGuideTextObj.SetActive (false);
			SetGameLevelUpTextMaxLevel ();
				}
		}

		/// <summary>
		/// Completion is reported at once at the max level or with a score of zero or less;
		/// otherwise the fill rate is set and Update drives it.
		/// </summary>
		public void DispGameLevel ()
		{ 
				if (ApplicationController.gameLevel >= GAME_LEVEL_MAX) {
						GameObject.FindWithTag ("ResultBoard").SendMessage ("EndAddGameLevel");
						return;
				}

				gameLevelGuideText.text = "+" + addGamePoint.ToString ();

				if (addGamePoint > 0) {
						int index = ApplicationController.gameLevel - 1;
						addGamePointSliderValue = (float)addGamePoint / (float)nextGameLevelPoint [index];
						onAddGameLevelPoint = true;
				} else {
						GameObject.FindWithTag ("ResultBoard").SendMessage ("EndAddGameLevel");
				}
		}

		void Update ()
		{  
				if (onAddGameLevelPoint) {
						AddGameLevelPointProc ();
				}
		}

		/// <summary>
		/// Example: level 1 with 3000 points and a score of 4000 gives a start of 0.6 and a rate of
		/// 0.8, so the bar reaches 1 at 0.5 s. The level-up takes 2000, leaving 2000, and the rate
		/// becomes 2000/10000 for level 2.
		/// </summary>
		void AddGameLevelPointProc ()
		{
				gameLevelTimer += Time.deltaTime;
	
				if (gameLevelTimer < 1.0f) {
						float value = gamePointSliderValue + (addGamePointSliderValue * gameLevelTimer);
						gameLevelSlider.value = value;
						if (value >= 1.0f) {
								GameLevelUpProc ();
								if (ApplicationController.gameLevel < GAME_LEVEL_MAX) { 
										int index = ApplicationController.gameLevel - 1;
										addGamePointSliderValue = (float)addGamePoint / (float)nextGameLevelPoint [index];
								}
						}
				} else {
						// The final threshold check can add one more level. The remaining points
						// are added even at level 10, then level and points are saved before
						// EndAddGameLevel is sent.
						onAddGameLevelPoint = false;
						if (ApplicationController.gameLevel < GAME_LEVEL_MAX) { 
								int totalPoint = ApplicationController.gamePoint + addGamePoint;
								int index = ApplicationController.gameLevel - 1;
								if (totalPoint >= nextGameLevelPoint [index]) {
										GameLevelUpProc ();

								}
						}
						ApplicationController.gamePoint += addGamePoint;

						PlayerPrefs.SetInt (Const.PlayerPrefsKey.GamePoint, ApplicationController.gamePoint); 
						PlayerPrefs.SetInt (Const.PlayerPrefsKey.GameLevel, ApplicationController.gameLevel); 
						PlayerPrefs.Save ();
						GameObject.FindWithTag ("ResultBoard").SendMessage ("EndAddGameLevel");
				}
		}

		/// <summary>
		/// Spends the points that were still missing to reach the threshold, then moves up a level
		/// with zero points and redraws the bar.
		/// </summary>
		void GameLevelUpProc ()
		{
				if (ApplicationController.gameLevel < GAME_LEVEL_MAX) {
						int index = ApplicationController.gameLevel - 1;
						int addPoint = nextGameLevelPoint [index] - ApplicationController.gamePoint;
						addGamePoint -= addPoint;
	
						ApplicationController.gameLevel++;
						ApplicationController.gamePoint = 0;
	
						gameLevelGuideTextObj.SetActive (false);
			SetGameLevelUpTextLevelUp ();
			DispGameLevelInfoProc ();

						// playerLevel is indexed by the new level minus one. An entry of 0 is set
						// to 1 and saved through SavePlayerPrefs, and only in that case is a game
						// level notice reserved; an entry that is already non-zero brings no
						// notice.
						index = ApplicationController.gameLevel - 1;
						if (ApplicationController.playerLevel [index] == 0) {
								ApplicationController.playerLevel [index] = 1;
								SavePlayerPrefs savePlayerPrefs = new SavePlayerPrefs ();
								savePlayerPrefs.PlayerLevel ();  
	 
								NoticeBoardInfo noticeBoardInfo = new NoticeBoardInfo ();
								noticeBoardInfo.type = Const.NoticeBoardType.GameLevelBoard;
								noticeBoardInfo.level = ApplicationController.gameLevel;
								noticeBoardInfo.end = 0;
								GameObject.FindWithTag ("ResultBoard").SendMessage ("ReservNoticeBoard", noticeBoardInfo);
						}
				}
		}


		void SetGameLevelUpTextLevelUp ()
		{
				if (ApplicationController.language == Const.Language.CHINESE_SIMPLIFIED) {
						gameLevelUpTextLocalObj.SetActive (true);
						gameLevelUpLocalText.text = "升级！！";
				} else if (ApplicationController.language == Const.Language.CHINESE_TRADITIONAL) {
						gameLevelUpTextLocalObj.SetActive (true);
						gameLevelUpLocalText.text = "升級！！";
				} else if (ApplicationController.language == Const.Language.KOREAN) {
						gameLevelUpTextLocalObj.SetActive (true);
						gameLevelUpLocalText.text = "레벨 업！！";
				} else {
						gameLevelUpTextObj.SetActive (true);
						gameLevelUpText.text = "LEVEL UP!!";
				}
		}

		void SetGameLevelUpTextMaxLevel ()
		{
				if (ApplicationController.language == Const.Language.CHINESE_SIMPLIFIED) {
						gameLevelUpTextLocalObj.SetActive (true);
						gameLevelUpLocalText.text = "最大级别";
				} else if (ApplicationController.language == Const.Language.CHINESE_TRADITIONAL) {
						gameLevelUpTextLocalObj.SetActive (true);
						gameLevelUpLocalText.text = "最大級別";
				} else if (ApplicationController.language == Const.Language.KOREAN) {
						gameLevelUpTextLocalObj.SetActive (true);
						gameLevelUpLocalText.text = "최대 레벨";
				} else {
						gameLevelUpTextObj.SetActive (true);
						gameLevelUpText.text = "MAX LEVEL";
				}
		}
}
