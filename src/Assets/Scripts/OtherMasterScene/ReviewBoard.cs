/*
 * Notice board that asks the player to rate the game, with body text for Japanese, Simplified
 * Chinese, Traditional Chinese, Korean and a default. Awake hides every text object, shows the set
 * for the current language, then runs the NoticeBoard base Awake. The rate and no-thanks buttons
 * save Const.Review.REVIEW_ON to PlayerPrefs, while ask-later only closes the board.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReviewBoard : NoticeBoard
{
		public GameObject m_TextObj;
		public GameObject m_TextObjJp;
		public GameObject m_TextObjZhcn;
		public GameObject m_TextObjZhtw;
		public GameObject m_TextObjKo;

		public GameObject m_RateButtonTextObj;
		public GameObject m_RateButtonLocalTextObj;
		public Text m_RateButtonLocalText;
		public GameObject m_NoThanksButtonTextObj;
		public GameObject m_NoThanksButtonLocalTextObj;
		public Text m_NoThanksButtonLocalText;
		public GameObject m_AskLaterButtonTextObj;
		public GameObject m_AskLaterButtonLocalTextObj;
		public Text m_AskLaterButtonLocalText;


		/// <summary>
		/// Each localized language has its own body object, but all four share the three localized
		/// button objects, whose strings are written here. The default branch shows the authored
		/// default objects and writes no strings.
		/// </summary>
		protected override void Awake ()
		{
				m_TextObj.SetActive (false);
				m_TextObjJp.SetActive (false);
				m_TextObjZhcn.SetActive (false);
				m_TextObjZhtw.SetActive (false);
				m_TextObjKo.SetActive (false);

				m_RateButtonTextObj.SetActive (false);
				m_RateButtonLocalTextObj.SetActive (false);
				m_NoThanksButtonTextObj.SetActive (false);
				m_NoThanksButtonLocalTextObj.SetActive (false);
				m_AskLaterButtonTextObj.SetActive (false);
				m_AskLaterButtonLocalTextObj.SetActive (false);

				if (ApplicationController.language == Const.Language.JAPANESE) {
						m_TextObjJp.SetActive (true);
						m_RateButtonLocalTextObj.SetActive (true);
						m_NoThanksButtonLocalTextObj.SetActive (true);
						m_AskLaterButtonLocalTextObj.SetActive (true);
						m_RateButtonLocalText.text = "おもしろい！";
						m_NoThanksButtonLocalText.text = "つまらない";
						m_AskLaterButtonLocalText.text = "わからない";
				} else if (ApplicationController.language == Const.Language.CHINESE_SIMPLIFIED) {
						m_TextObjZhcn.SetActive (true);
						m_RateButtonLocalTextObj.SetActive (true);
						m_NoThanksButtonLocalTextObj.SetActive (true);
						m_AskLaterButtonLocalTextObj.SetActive (true);
						m_RateButtonLocalText.text = "有趣";
						m_NoThanksButtonLocalText.text = "无聊";
						m_AskLaterButtonLocalText.text = "不知道";
				} else if (ApplicationController.language == Const.Language.CHINESE_TRADITIONAL) {
						m_TextObjZhtw.SetActive (true);
						m_RateButtonLocalTextObj.SetActive (true);
						m_NoThanksButtonLocalTextObj.SetActive (true);
						m_AskLaterButtonLocalTextObj.SetActive (true);
						m_RateButtonLocalText.text = "有趣";
						m_NoThanksButtonLocalText.text = "無聊";
						m_AskLaterButtonLocalText.text = "不知道";
				} else if (ApplicationController.language == Const.Language.KOREAN) {
						m_TextObjKo.SetActive (true);
						m_RateButtonLocalTextObj.SetActive (true);
						m_NoThanksButtonLocalTextObj.SetActive (true);
			m_AskLaterButtonLocalTextObj.SetActive (true);
						m_RateButtonLocalText.text = "지금 평가";
						m_NoThanksButtonLocalText.text = "필요 없어";
						m_AskLaterButtonLocalText.text = "나중에 물어 보라";
				} else {
						m_TextObj.SetActive (true);
						m_RateButtonTextObj.SetActive (true);
						m_NoThanksButtonTextObj.SetActive (true);
						m_AskLaterButtonTextObj.SetActive (true);

				}

				base.Awake ();
		}

		/// <summary>
		/// Opens the store page through Application.OpenURL and records the review flag. It then
		/// asks the result board to check its reserved notices and destroys this board directly
		/// instead of calling OnCloseButton.
		/// </summary>
		public void OnRateButton ()
		{
	
				Application.OpenURL ("https://play.google.com/store/apps/details?id=com.milavo.heroordead.zombie");

				SaveReviewOn ();

				GameObject.FindWithTag ("ResultBoard").SendMessage ("CheckReservNotice");
				Destroy (gameObject);
		}

		/// <summary>
		/// Saves the shared flag to PlayerPrefs as soon as it is set.
		/// </summary>
		void SaveReviewOn ()
		{
				ApplicationController.reviewOn = Const.Review.REVIEW_ON;
				PlayerPrefs.SetInt (Const.PlayerPrefsKey.ReviewOn, ApplicationController.reviewOn);
				PlayerPrefs.Save ();
		}

		public void OnNoThanksButton ()
		{
				SaveReviewOn ();
				OnCloseButton ();
		}

		/// <summary>
		/// Closes the board without touching the stored review flag.
		/// </summary>
		public void OnAskLaterButton ()
		{
				OnCloseButton ();
		}
}
