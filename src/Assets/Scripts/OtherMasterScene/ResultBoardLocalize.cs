/*
 * Chooses, once in Awake, which set of labels the result board shows. Every default and localized
 * text object is hidden first. For Simplified Chinese, Traditional Chinese or Korean, the
 * localized objects are then shown and filled with hard-coded strings; for any other language the
 * default objects are shown as authored. SetActiveLocalObj must run before any localized string is
 * written, because it fetches the cached Text components. The best label is handled apart by
 * SetBestText and appears only when ApplicationController.levelInfinity equals
 * Const.LevelInfinity.SELECT.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResultBoardLocalize : MonoBehaviour
{
		/// <summary>
		/// Inspector-assigned pairs: each ...TextObj is the default label and each ...TextLocalObj
		/// the localized label for the same element, and Awake leaves at most one of each pair
		/// active. Every field must be assigned, since Awake calls SetActive on each without a null
		/// check.
		/// </summary>
		public GameObject m_BestTextObj;
		public GameObject m_BestTextLocalObj;
		public GameObject m_RankingButtonTextObj;
		public GameObject m_RankingButtonTextLocalObj;
		public GameObject m_InfinityButtonTextObj;
		public GameObject m_InfinityButtonTextLocalObj;
		public GameObject m_NextButtonTextObj;
		public GameObject m_NextButtonTextLocalObj;
		public GameObject m_WatchAnAdsTextObj;
		public GameObject m_WatchAnAdsTextLocalObj;
		public GameObject m_UpTextObj;
		public GameObject m_UpTextLocalObj;
		public GameObject m_AllDestroyGuideTextObj;
		public GameObject m_AllDestroyGuideTextLocalObj;
		public GameObject m_NoDamageGuideTextObj;
		public GameObject m_NoDamageGuideTextLocalObj;
		public GameObject m_AllRescueGuideTextObj;
		public GameObject m_AllRescueGuideTextLocalObj;
		public GameObject m_ShareButtonTextObj;
		public GameObject m_ShareButtonTextLocalObj;
		public GameObject m_PowerUpButtonTextObj;
		public GameObject m_PowerUpButtonTextLocalObj;
		public GameObject m_GoTitleButtonTextObj;
		public GameObject m_GoTitleButtonTextLocalObj;
		public GameObject m_RetryButtonTextObj;
		public GameObject m_RetryButtonTextLocalObj;

		/// <summary>
		/// Text components cached from the localized objects; they stay null unless
		/// SetActiveLocalObj runs, which happens only in the three localized branches of Awake.
		/// </summary>
		private Text m_RankingButtonLocalText;
		private Text m_InfinityButtonLocalText;
		private Text m_NextButtonLocalText;
		private Text m_WatchAnAdsLocalText;
		private Text m_UpLocalText;
		private Text m_AllDestroyGuideLocalText;
		private Text m_NoDamageGuideLocalText;
		private Text m_AllRescueGuideLocalText;
		private Text m_ShareButtonLocalText;
		private Text m_PowerUpButtonLocalText;
		private Text m_GoTitleButtonLocalText;
		private Text m_RetryButtonLocalText;

		private void Awake ()
		{
				// Hiding everything first lets each branch below switch on just the set it uses;
				// the two best objects stay hidden unless SetBestText turns one on.
				m_BestTextObj.SetActive (false);
				m_BestTextLocalObj.SetActive (false);
				m_RankingButtonTextObj.SetActive (false);
				m_RankingButtonTextLocalObj.SetActive (false);
				m_InfinityButtonTextObj.SetActive (false);
				m_InfinityButtonTextLocalObj.SetActive (false);
				m_NextButtonTextObj.SetActive (false);
				m_NextButtonTextLocalObj.SetActive (false);
				m_WatchAnAdsTextObj.SetActive (false);
				m_WatchAnAdsTextLocalObj.SetActive (false);
				m_UpTextObj.SetActive (false);
				m_UpTextLocalObj.SetActive (false);
				m_AllDestroyGuideTextObj.SetActive (false);
				m_AllDestroyGuideTextLocalObj.SetActive (false);
				m_NoDamageGuideTextObj.SetActive (false);
				m_NoDamageGuideTextLocalObj.SetActive (false);
				m_AllRescueGuideTextObj.SetActive (false);
				m_AllRescueGuideTextLocalObj.SetActive (false);
				m_ShareButtonTextObj.SetActive (false);
				m_ShareButtonTextLocalObj.SetActive (false);
				m_PowerUpButtonTextObj.SetActive (false);
				m_PowerUpButtonTextLocalObj.SetActive (false);
				m_GoTitleButtonTextObj.SetActive (false);
				m_GoTitleButtonTextLocalObj.SetActive (false);
				m_RetryButtonTextObj.SetActive (false);
				m_RetryButtonTextLocalObj.SetActive (false);

				// Each localized branch activates and caches the local components before writing
				// strings; in the other order the cached Text fields would still be null when
				// dereferenced.
				if (ApplicationController.language == Const.Language.CHINESE_SIMPLIFIED) {
						SetActiveLocalObj ();
						m_RankingButtonLocalText.text = "得分排名";
						m_InfinityButtonLocalText.text = "无限地级别";
						m_NextButtonLocalText.text = "下一级";
						m_WatchAnAdsLocalText.text = "观看一则\n广告";
						m_UpLocalText.text = "双倍金币";
						m_AllDestroyGuideLocalText.text = "摧毁所有的僵尸";
						m_NoDamageGuideLocalText.text = "无损伤";
						m_AllRescueGuideLocalText.text = "拯救所有人";
						m_ShareButtonLocalText.text = "分享";
						m_PowerUpButtonLocalText.text = "加电";
						m_GoTitleButtonLocalText.text = "标题画面";
						m_RetryButtonLocalText.text = "重试";
				} else if (ApplicationController.language == Const.Language.CHINESE_TRADITIONAL) {
						SetActiveLocalObj ();
						m_RankingButtonLocalText.text = "得分排名";
						m_InfinityButtonLocalText.text = "無限地級別";
						m_NextButtonLocalText.text = "下一級";
						m_WatchAnAdsLocalText.text = "觀看一則\n廣告";
						m_UpLocalText.text = "雙倍金幣";
						m_AllDestroyGuideLocalText.text = "摧毀所有的僵屍";
						m_NoDamageGuideLocalText.text = "無損傷";
						m_AllRescueGuideLocalText.text = "拯救所有人";
						m_ShareButtonLocalText.text = "分享";
						m_PowerUpButtonLocalText.text = "加電";
						m_GoTitleButtonLocalText.text = "標題畫面";
						m_RetryButtonLocalText.text = "重試";
				} else if (ApplicationController.language == Const.Language.KOREAN) {
						SetActiveLocalObj ();
						m_RankingButtonLocalText.text = "득점 랭킹";
						m_InfinityButtonLocalText.text = "레벨 무한대";
						m_NextButtonLocalText.text = "다음 레벨";
						m_WatchAnAdsLocalText.text = "광고를\n보아라";
						m_UpLocalText.text = "동전을 두배로";
						m_AllDestroyGuideLocalText.text = "멸하다 모든 좀비";
						m_NoDamageGuideLocalText.text = "손상 없음";
						m_AllRescueGuideLocalText.text = "모두를 구조하십시오";
						m_ShareButtonLocalText.text = "공유";
						m_PowerUpButtonLocalText.text = "파워 업";
						m_GoTitleButtonLocalText.text = "제목 화면으로 이동";
						// Korean is the only language that overrides a font size here, setting the
						// title-screen button label to 20; the other languages keep the size set
						// on the component.
						m_GoTitleButtonLocalText.fontSize = 20;
						m_RetryButtonLocalText.text = "게임 재시도";
				} else {
						m_RankingButtonTextObj.SetActive (true);
						m_InfinityButtonTextObj.SetActive (true);
						m_NextButtonTextObj.SetActive (true);
						m_WatchAnAdsTextObj.SetActive (true);
						m_UpTextObj.SetActive (true);
						m_AllDestroyGuideTextObj.SetActive (true);
						m_NoDamageGuideTextObj.SetActive (true);
						m_AllRescueGuideTextObj.SetActive (true);
						m_ShareButtonTextObj.SetActive (true);
						m_PowerUpButtonTextObj.SetActive (true);
						m_GoTitleButtonTextObj.SetActive (true);
						m_RetryButtonTextObj.SetActive (true);
				}

				// The best label is shown only in the SELECT level mode; in other modes both best
				// objects stay hidden from the first step.
				if (ApplicationController.levelInfinity == Const.LevelInfinity.SELECT) {
						SetBestText ();
				}
		}

		/// <summary>
		/// Activates the twelve localized button and guide objects and caches their Text
		/// components. The best object is not included; SetBestText fetches its own component.
		/// </summary>
		void SetActiveLocalObj ()
		{
				m_RankingButtonTextLocalObj.SetActive (true);
				m_InfinityButtonTextLocalObj.SetActive (true);
				m_NextButtonTextLocalObj.SetActive (true);
				m_WatchAnAdsTextLocalObj.SetActive (true);
				m_UpTextLocalObj.SetActive (true);
				m_AllDestroyGuideTextLocalObj.SetActive (true);
				m_NoDamageGuideTextLocalObj.SetActive (true);
				m_AllRescueGuideTextLocalObj.SetActive (true);
				m_ShareButtonTextLocalObj.SetActive (true);
				m_PowerUpButtonTextLocalObj.SetActive (true);
				m_GoTitleButtonTextLocalObj.SetActive (true);
				m_RetryButtonTextLocalObj.SetActive (true);

				m_RankingButtonLocalText = m_RankingButtonTextLocalObj.GetComponent<Text> ();
				m_InfinityButtonLocalText = m_InfinityButtonTextLocalObj.GetComponent<Text> ();
				m_NextButtonLocalText = m_NextButtonTextLocalObj.GetComponent<Text> ();
				m_WatchAnAdsLocalText = m_WatchAnAdsTextLocalObj.GetComponent<Text> ();
				m_UpLocalText = m_UpTextLocalObj.GetComponent<Text> ();
				m_AllDestroyGuideLocalText = m_AllDestroyGuideTextLocalObj.GetComponent<Text> ();
				m_NoDamageGuideLocalText = m_NoDamageGuideTextLocalObj.GetComponent<Text> ();
				m_AllRescueGuideLocalText = m_AllRescueGuideTextLocalObj.GetComponent<Text> ();
				m_ShareButtonLocalText = m_ShareButtonTextLocalObj.GetComponent<Text> ();
				m_PowerUpButtonLocalText = m_PowerUpButtonTextLocalObj.GetComponent<Text> ();
				m_GoTitleButtonLocalText = m_GoTitleButtonTextLocalObj.GetComponent<Text> ();
				m_RetryButtonLocalText = m_RetryButtonTextLocalObj.GetComponent<Text> ();
		}

		/// <summary>
		/// Repeats the language choice made in Awake for the best label: the three localized
		/// languages show the local object with a hard-coded string, and every other language shows
		/// the default object. Both Chinese branches write the same string.
		/// </summary>
		void SetBestText ()
		{
				if (ApplicationController.language == Const.Language.CHINESE_SIMPLIFIED) {
						m_BestTextLocalObj.SetActive (true);
						Text text = m_BestTextLocalObj.GetComponent<Text> ();
						text.text = "最佳";
				} else if (ApplicationController.language == Const.Language.CHINESE_TRADITIONAL) {
						m_BestTextLocalObj.SetActive (true);
						Text text = m_BestTextLocalObj.GetComponent<Text> ();
						text.text = "最佳";
				} else if (ApplicationController.language == Const.Language.KOREAN) {
						m_BestTextLocalObj.SetActive (true);
						Text text = m_BestTextLocalObj.GetComponent<Text> ();
						text.text = "베스트";
				} else {
						m_BestTextObj.SetActive (true);
				}
		}
}
