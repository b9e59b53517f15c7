/*
 * Animates the fort level bar on the result board. DispInitFortLevel shows the stored level and
 * progress and keeps the rescued count as points to add. DispFortLevel then starts a one-second
 * fill driven by Update, which levels up each time the bar reaches 1. At the end the remaining
 * points are added, fort point and level are saved to PlayerPrefs, and EndAddFortLevel is sent to
 * the ResultBoard-tagged object. Level and points live in ApplicationController.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ResultFortLevel : MonoBehaviour
{
		public Slider fortLevelSlider;
		public TextMeshProUGUI fortLevelText;
		public GameObject helpmanImageObj;
		public GameObject fortLevelGuideTextObj;
		public GameObject fortLevelUpTextObj;
		public TextMeshProUGUI fortLevelGuideText;
		public TextMeshProUGUI fortLevelUpText;
		public GameObject fortLevelUpTextLocalObj;
		public Text fortLevelUpLocalText;

		/// <summary>
		/// Levels run from 1 to 3. Entry i of nextFortLevelPoint is the number of points that ends
		/// level i+1, so only levels 1 and 2 index it, and every lookup assumes the level is at
		/// least 1.
		/// </summary>
		private const int FORT_LEVEL_MAX = 3;
		private int[] nextFortLevelPoint = new int[]{ 10, 30 };
		private float fortLevelTimer;
		private float fortPointSliderValue;
		private int addFortPoint;
		private float addFortPointSliderValue;
		private bool onAddFortLevelPoint;

		/// <summary>
		/// Must run before DispFortLevel, because it resets the timer and running flag and stores
		/// the points that the fill adds.
		/// </summary>
		public void DispInitFortLevel (ResultInfo _resultInfo)
		{ 
				helpmanImageObj.SetActive (true);
				fortLevelGuideTextObj.SetActive (true);
				fortLevelUpTextObj.SetActive (false);
		fortLevelUpTextLocalObj.SetActive(false);


				fortLevelTimer = 0f;
				onAddFortLevelPoint = false;
				fortLevelGuideText.text = string.Empty;
				DispFortLevelInfoProc ();
				addFortPoint = _resultInfo.rescueMan;
		}

		/// <summary>
		/// The bar is fortPoint over the current threshold, e.g. 4 of 10 gives 0.4. At the max
		/// level the bar is full, and the helpman and guide objects give way to the max-level text.
		/// </summary>
		void DispFortLevelInfoProc ()
		{
				fortLevelText.text = ApplicationController.fortLevel.ToString ();
				if (ApplicationController.fortLevel < FORT_LEVEL_MAX) {
						fortPointSliderValue = 0f;
						if (ApplicationController.fortPoint > 0) {
								int index = ApplicationController.fortLevel - 1;
								fortPointSliderValue = (float)ApplicationController.fortPoint / (float)nextFortLevelPoint [index];
						}
						fortLevelSlider.value = fortPointSliderValue;
				} else {
						fortLevelSlider.value = 1f;
						helpmanImageObj.SetActive (false);
						fortLevelGuideTextObj.SetActive (false);
			SetFortLevelUpTextMaxLevel ();
				}
		}

		/// <summary>
		/// At the max level, or with no points to add, completion is reported at once; otherwise
		/// the fill rate per second is set and Update takes over.
		/// </summary>
		public void DispFortLevel ()
		{ 
				if (ApplicationController.fortLevel >= FORT_LEVEL_MAX) {
						GameObject.FindWithTag ("ResultBoard").SendMessage ("EndAddFortLevel");
						return;
				}
				fortLevelGuideText.text = "+" + addFortPoint.ToString ();

				if (addFortPoint > 0) {
						int index = ApplicationController.fortLevel - 1;
						addFortPointSliderValue = (float)addFortPoint / (float)nextFortLevelPoint [index];
						onAddFortLevelPoint = true;
				} else {
						GameObject.FindWithTag ("ResultBoard").SendMessage ("EndAddFortLevel");
				}
		}

		void Update ()
		{  
				if (onAddFortLevelPoint) {
						AddFortLevelPointProc ();
				}
		}

		/// <summary>
		/// Example: level 1 with 4 points and 8 rescued gives a start of 0.4 and a rate of 0.8, so
		/// the bar reaches 1 at 0.75 s. The level-up takes 6 points, leaving 2, and the rate
		/// becomes 2/30 for level 2.
		/// </summary>
		void AddFortLevelPointProc ()
		{
				fortLevelTimer += Time.deltaTime;
	
				if (fortLevelTimer < 1.0f) {
						float value = fortPointSliderValue + (addFortPointSliderValue * fortLevelTimer);
						fortLevelSlider.value = value;
						if (value >= 1.0f) {
								FortLevelUpProc ();
								if (ApplicationController.fortLevel < FORT_LEVEL_MAX) { 
										int index = ApplicationController.fortLevel - 1;
										addFortPointSliderValue = (float)addFortPoint / (float)nextFortLevelPoint [index];
								}
						}
				} else {
						// After one second a final threshold check may level up once more. The
						// remaining points are then added, even at the max level, and saved before
						// completion is reported.
						onAddFortLevelPoint = false;
						if (ApplicationController.fortLevel < FORT_LEVEL_MAX) { 
								int totalFortPoint = ApplicationController.fortPoint + addFortPoint;
								int index = ApplicationController.fortLevel - 1;
								if (totalFortPoint >= nextFortLevelPoint [index]) {
										FortLevelUpProc ();

								}
						}
						ApplicationController.fortPoint += addFortPoint;

						PlayerPrefs.SetInt (Const.PlayerPrefsKey.FortPoint, ApplicationController.fortPoint); 
						PlayerPrefs.SetInt (Const.PlayerPrefsKey.FortLevel, ApplicationController.fortLevel); 
						PlayerPrefs.Save ();
						GameObject.FindWithTag ("ResultBoard").SendMessage ("EndAddFortLevel");
				}
		}

		/// <summary>
		/// Spends the points that were still missing, e.g. 10 minus 4 held takes 6 from
		/// addFortPoint. It then moves up a level with zero points, redraws the bar and reserves a
		/// fort level notice on the result board.
		/// </summary>
		void FortLevelUpProc ()
		{
				if (ApplicationController.fortLevel < FORT_LEVEL_MAX) {
						int index = ApplicationController.fortLevel - 1;
						int addPoint = nextFortLevelPoint [index] - ApplicationController.fortPoint;
						addFortPoint -= addPoint;
	
						ApplicationController.fortLevel++;
						ApplicationController.fortPoint = 0;
	
						helpmanImageObj.SetActive (false);
						fortLevelGuideTextObj.SetActive (false);
			SetFortLevelUpTextLevelUp ();
			DispFortLevelInfoProc ();

						NoticeBoardInfo noticeBoardInfo = new NoticeBoardInfo ();
						noticeBoardInfo.type = Const.NoticeBoardType.FortLevelBoard;
						noticeBoardInfo.level = ApplicationController.fortLevel;
						noticeBoardInfo.end = 0;
						GameObject.FindWithTag ("ResultBoard").SendMessage ("ReservNoticeBoard", noticeBoardInfo);
				}
		}

		void SetFortLevelUpTextLevelUp ()
		{
				if (ApplicationController.language == Const.Language.CHINESE_SIMPLIFIED) {
						fortLevelUpTextLocalObj.SetActive (true);
						fortLevelUpLocalText.text = "升级！！";
				} else if (ApplicationController.language == Const.Language.CHINESE_TRADITIONAL) {
						fortLevelUpTextLocalObj.SetActive (true);
						fortLevelUpLocalText.text = "升級！！";
				} else if (ApplicationController.language == Const.Language.KOREAN) {
						fortLevelUpTextLocalObj.SetActive (true);
						fortLevelUpLocalText.text = "레벨 업！！";
				} else {
						fortLevelUpTextObj.SetActive (true);
						fortLevelUpText.text = "LEVEL UP!!";
				}
		}

		void SetFortLevelUpTextMaxLevel ()
		{
				if (ApplicationController.language == Const.Language.CHINESE_SIMPLIFIED) {
						fortLevelUpTextLocalObj.SetActive (true);
						fortLevelUpLocalText.text = "最大级别";
				} else if (ApplicationController.language == Const.Language.CHINESE_TRADITIONAL) {
						fortLevelUpTextLocalObj.SetActive (true);
						fortLevelUpLocalText.text = "最大級別";
				} else if (ApplicationController.language == Const.Language.KOREAN) {
						fortLevelUpTextLocalObj.SetActive (true);
						fortLevelUpLocalText.text = "최대 레벨";
				} else {
						fortLevelUpTextObj.SetActive (true);
						fortLevelUpText.text = "MAX LEVEL";
				}
		}
}
