/*
 * Fills the bingo board's labels for Chinese (simplified and traditional) and Korean, and
 * otherwise shows the default label objects that the inline comments mark as English and Japanese.
 * The Inspector supplies two parallel sets of objects: default labels and localized labels, which
 * are either Text or Image. Each time the board is enabled, OnEnable hides both sets and checks
 * ApplicationController.language. For a supported language it shows the localized set, caches its
 * components through GetComponentLocal, and then writes the strings and sprites. The title object
 * belongs only to the localized set, so the default path leaves it hidden.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class BingoBoardLocalize : MonoBehaviour {
	
	// Prefab Setting
	public GameObject m_TitleLocalObj;				// タイトル名
	/// <summary>
	/// The default set starts here; SetActiveTextObj and DispTextObj switch these objects together,
	/// and only the non-localized branch of OnEnable shows them.
	/// </summary>
	public GameObject m_RewardsTextObj;				// テキスト
	public GameObject m_RewardsUnderLineObj;		// テキストのアンダーライン
	public GameObject m_BangTextObj;				// テキスト（BANG）
	public GameObject m_ShotButtonTextObj;			// ボタン名(SHOT)
	public GameObject m_ReloadButtonTextObj;		// ボタン名(RELOAD)
	public GameObject m_BingoTextObj;				// テキスト(BINGO)
	public GameObject m_NoBingoTextObj;				// テキスト(NO BINGO)
	public GameObject m_ResultTextObj;				// テキスト(Result)
	public GameObject m_NoResultTextObj;			// テキスト(No Result)
	public GameObject m_WatchAnAdsTextObj;			// テキスト(1枠空きます)
	public GameObject m_GetTextObj;					// テキスト(獲得)
	/// <summary>
	/// The localized set starts here. GetComponentLocal reads a Text or an Image from each of these
	/// objects, so each one must carry the component type that method expects.
	/// </summary>
	public GameObject m_RewardsTextLocalObj;		// テキスト
	/// <summary>
	/// Unlike its default counterpart, this object is read for an Image component, and the BANG
	/// label is swapped as a sprite instead of text.
	/// </summary>
	public GameObject m_BangImageObj;				// テキスト（BANG）
	public GameObject m_ShotButtonTextLocalObj;		// ボタン名(SHOT)
	public GameObject m_ReloadButtonTextLocalObj;	// ボタン名(RELOAD)
	public GameObject m_BingoImageLocalObj;			// テキスト(BINGO)
	public GameObject m_NoBingoImageLocalObj;		// テキスト(NO BINGO)
	public GameObject m_ResultTextLocalObj;			// テキスト(Result)
	public GameObject m_NoResultTextLocalObj;		// テキスト(No Result)
	public GameObject m_WatchAnAdsTextLocalObj;		// テキスト(1枠空きます)
	public GameObject m_GetTextLocalObj;			// テキスト(獲得)

	// Localize
	public Sprite m_BangLocalizeSprite_zh;			// BANG
	/// <summary>
	/// The BANG sprite has no simplified/traditional split; both Chinese branches assign
	/// m_BangLocalizeSprite_zh, while BINGO and NO BINGO each have three variants.
	/// </summary>
	public Sprite m_BangLocalizeSprite_ko;			// BANG
	public Sprite m_BingoLocalizeSprite_zhcn;		// BINGO
	public Sprite m_BingoLocalizeSprite_zhtw;		// BINGO
	public Sprite m_BingoLocalizeSprite_ko;			// BINGO
	public Sprite m_NoBingoLocalizeSprite_zhcn;		// NO BINGO
	public Sprite m_NoBingoLocalizeSprite_zhtw;		// NO BINGO
	public Sprite m_NoBingoLocalizeSprite_ko;		// NO BINGO

	// 非表示テキスト
	private Text titleLocalText;					// タイトル
	/// <summary>
	/// These fields stay null until GetComponentLocal runs, and OnEnable calls it only in the three
	/// localized branches.
	/// </summary>
	private Text rewardsLocalText;					// テキスト
	private Image bangLocalizeImage;				// テキスト（BANG）
	private Text shotLocalText;						// ボタン名(SHOT)
	private Text reloadLocalText;					// ボタン名(RELOAD)
	private Image bingoLocalizeImage;				// テキスト(BINGO)
	private Image noBingoLocalizeImage;				// テキスト(NO BINGO)
	private Text resultLocalText;					// テキスト(Result)
	private Text noResultLocalText;					// テキスト(No Result)
	private Text watchAnAdsLocalText;				// テキスト(1枠空きます)
	private Text getLocalText;						// テキスト(獲得)

	//============================//
	//----- unity:イベント関数 -----//
	//============================//
	// Use this for initialization
	void OnEnable () {

		// Both sets are hidden first, so every enable starts from a known state and no label from
		// the previous language stays visible.
		SetActiveTextObj(false);
		SetActiveTextLocalObj(false);

		if( ApplicationController.language == Const.Language.CHINESE_SIMPLIFIED ){
			SetActiveTextLocalObj(true);
			// This must run before the assignments below, because they write through the cached
			// fields. If any object lacks the expected Text or Image, GetComponent returns null
			// and that assignment throws.
			GetComponentLocal();

			titleLocalText.text			= "宾果游戏";				// タイトル
			rewardsLocalText.text		= "奖励";					// テキスト
			// Traditional Chinese reuses this same BANG sprite; only the BINGO and NO BINGO
			// sprites differ between the two Chinese branches.
			bangLocalizeImage.sprite	= m_BangLocalizeSprite_zh;	// BANG
			shotLocalText.text			= "射击";					// ボタン名(SHOT)
			reloadLocalText.text		= "重新加载";				// ボタン名(RELOAD)
			bingoLocalizeImage.sprite	= m_BingoLocalizeSprite_zhcn;// BINGO
			noBingoLocalizeImage.sprite	= m_NoBingoLocalizeSprite_zhcn;// NO BINGO
			resultLocalText.text		= "结果";					// テキスト(Result)
			noResultLocalText.text		= "没有奖励";				// テキスト(No Result)	
			watchAnAdsLocalText.text	= "观看一则\n广告";			// テキスト(1枠空きます)
			getLocalText.text			= "得到1个子弹";			// テキスト(獲得)

		} else if( ApplicationController.language == Const.Language.CHINESE_TRADITIONAL ){
			SetActiveTextLocalObj(true);
			GetComponentLocal();

			titleLocalText.text			= "賓果遊戲";				// タイトル
			rewardsLocalText.text		= "獎勵";					// テキスト
			bangLocalizeImage.sprite	= m_BangLocalizeSprite_zh;	// BANG
			shotLocalText.text			= "射擊";					// ボタン名(SHOT)
			reloadLocalText.text		= "重新加載";				// ボタン名(RELOAD)
			bingoLocalizeImage.sprite	= m_BingoLocalizeSprite_zhtw;// BINGO
			noBingoLocalizeImage.sprite	= m_NoBingoLocalizeSprite_zhtw;// NO BINGO
			resultLocalText.text		= "結果";					// テキスト(Result)
			noResultLocalText.text		= "沒有獎勵";				// テキスト(No Result)	
			watchAnAdsLocalText.text	= "觀看一則\n廣告";			// テキスト(1枠空きます)
			getLocalText.text			= "得到1個子彈";			// テキスト(獲得)

		} else if( ApplicationController.language == Const.Language.KOREAN ){
			SetActiveTextLocalObj(true);
			GetComponentLocal();

			titleLocalText.text			= "빙고 게임";				// タイトル
			rewardsLocalText.text		= "리워드";					// テキスト
			bangLocalizeImage.sprite	= m_BangLocalizeSprite_ko;	// BANG
			shotLocalText.text			= "샷";						// ボタン名(SHOT)
			reloadLocalText.text		= "재 장전하다";			// ボタン名(RELOAD)
			bingoLocalizeImage.sprite	= m_BingoLocalizeSprite_ko;	// BINGO
			noBingoLocalizeImage.sprite	= m_NoBingoLocalizeSprite_ko;// NO BINGO
			resultLocalText.text		= "결과";					// テキスト(Result)
			noResultLocalText.text		= "보상이 없다";			// テキスト(No Result)	
			watchAnAdsLocalText.text	= "광고를\n보아라";			// テキスト(1枠空きます)
			getLocalText.text			= "총알 하나 잡아라";		// テキスト(獲得)
		
		} else {
			// Every other language value ends here, so the localized objects and the title stay
			// hidden and their cached fields are left untouched.
			SetActiveTextObj(true);
		}

	}

	/// <summary>
	/// Sets each set's visibility on its own, so both, either or neither can show. The localized
	/// title object is not included.
	/// </summary>
	private void DispTextObj( bool _onDisp, bool _onLocalDisp ){

		// English,日本語
		m_RewardsTextObj.SetActive			( _onDisp );			// テキスト
		m_RewardsUnderLineObj.SetActive		( _onDisp );			// テキストのアンダーライン
		m_BangTextObj.SetActive				( _onDisp );			// テキスト（BANG）
		m_ShotButtonTextObj.SetActive		( _onDisp );			// ボタン名(SHOT)
		m_ReloadButtonTextObj.SetActive		( _onDisp );			// ボタン名(RELOAD)
		m_BingoTextObj.SetActive			( _onDisp );			// テキスト(BINGO)
		m_NoBingoTextObj.SetActive			( _onDisp );			// テキスト(NO BINGO)
		m_ResultTextObj.SetActive			( _onDisp );			// テキスト(Result)
		m_NoResultTextObj.SetActive			( _onDisp );			// テキスト(No Result)
		m_WatchAnAdsTextObj.SetActive		( _onDisp );			// テキスト(1枠空きます)
		m_GetTextObj.SetActive				( _onDisp );			// テキスト(獲得)

		// LocalizeObj
		m_RewardsTextLocalObj.SetActive		( _onLocalDisp );		// テキスト
		m_BangImageObj.SetActive			( _onLocalDisp );		// テキスト（BANG）
		m_ShotButtonTextLocalObj.SetActive	( _onLocalDisp );		// ボタン名(SHOT)
		m_ReloadButtonTextLocalObj.SetActive( _onLocalDisp );		// ボタン名(RELOAD)
		m_BingoImageLocalObj.SetActive		( _onLocalDisp );		// テキスト(BINGO)
		m_NoBingoImageLocalObj.SetActive		( _onLocalDisp );		// テキスト(NO BINGO)
		m_ResultTextLocalObj.SetActive		( _onLocalDisp );		// テキスト(Result)
		m_NoResultTextLocalObj.SetActive		( _onLocalDisp );		// テキスト(No Result)
		m_WatchAnAdsTextLocalObj.SetActive	( _onLocalDisp );		// テキスト(1枠空きます)
		m_GetTextLocalObj.SetActive			( _onLocalDisp );		// テキスト(獲得)
	}

	private void SetActiveTextObj( bool _bool ){
		// English, 日本語
		m_RewardsTextObj.SetActive			( _bool );			// テキスト
		m_RewardsUnderLineObj.SetActive		( _bool );			// テキストのアンダーライン
		m_BangTextObj.SetActive				( _bool );			// テキスト（BANG）
		m_ShotButtonTextObj.SetActive		( _bool );			// ボタン名(SHOT)
		m_ReloadButtonTextObj.SetActive		( _bool );			// ボタン名(RELOAD)
		m_BingoTextObj.SetActive			( _bool );			// テキスト(BINGO)
		m_NoBingoTextObj.SetActive			( _bool );			// テキスト(NO BINGO)
		m_ResultTextObj.SetActive			( _bool );			// テキスト(Result)
		m_NoResultTextObj.SetActive			( _bool );			// テキスト(No Result)
		m_WatchAnAdsTextObj.SetActive		( _bool );			// テキスト(1枠空きます)
		m_GetTextObj.SetActive				( _bool );			// テキスト(獲得)
	}

	/// <summary>
	/// Unlike the default set, this set includes the title object, so showing the localized labels
	/// also shows the localized title.
	/// </summary>
	private void SetActiveTextLocalObj( bool _bool ){

		m_TitleLocalObj.SetActive			( _bool );			// タイトル
		// LocalizeObj
		m_RewardsTextLocalObj.SetActive		( _bool );			// テキスト
		m_BangImageObj.SetActive			( _bool );			// テキスト（BANG）
		m_ShotButtonTextLocalObj.SetActive	( _bool );			// ボタン名(SHOT)
		m_ReloadButtonTextLocalObj.SetActive( _bool );			// ボタン名(RELOAD)
		m_BingoImageLocalObj.SetActive		( _bool );			// テキスト(BINGO)
		m_NoBingoImageLocalObj.SetActive		( _bool );			// テキスト(NO BINGO)
		m_ResultTextLocalObj.SetActive		( _bool );			// テキスト(Result)
		m_NoResultTextLocalObj.SetActive		( _bool );			// テキスト(No Result)
		m_WatchAnAdsTextLocalObj.SetActive	( _bool );			// テキスト(1枠空きます)
		m_GetTextLocalObj.SetActive			( _bool );			// テキスト(獲得)
	}
	
	/// <summary>
	/// Each lookup runs again on every call, so components added or replaced on these objects are
	/// picked up on the next enable.
	/// </summary>
	private void GetComponentLocal(){
		
		// TitleLocalObj
		titleLocalText		= m_TitleLocalObj.GetComponent<Text>();

		// LocalizeObj
		rewardsLocalText		= m_RewardsTextLocalObj.GetComponent<Text>();
		bangLocalizeImage		= m_BangImageObj.GetComponent<Image>();
		shotLocalText			= m_ShotButtonTextLocalObj.GetComponent<Text>();
		reloadLocalText			= m_ReloadButtonTextLocalObj.GetComponent<Text>();
		bingoLocalizeImage		= m_BingoImageLocalObj.GetComponent<Image>();
		noBingoLocalizeImage	= m_NoBingoImageLocalObj.GetComponent<Image>();
		resultLocalText			= m_ResultTextLocalObj.GetComponent<Text>();
		noResultLocalText		= m_NoResultTextLocalObj.GetComponent<Text>();
		watchAnAdsLocalText		= m_WatchAnAdsTextLocalObj.GetComponent<Text>();
		getLocalText			= m_GetTextLocalObj.GetComponent<Text>();
	}
}
