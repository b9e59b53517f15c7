/*
 * Runs the title screen: it shows the title UI and selectors, applies localized labels, and places
 * popup boards under canvasParent. DispTitle shows the screen and may show a one-time help board.
 * OnStartButton saves the selections and hides the title, then either sends GameStart or, on first
 * play, opens the how-to-play board. In that case CloseHowToPlayBoard sends GameStart later. Board
 * buttons first turn off the selector panels' colliders by message, and CloseSelectLevelBoard
 * turns them back on after its fade.
 */
using UnityEngine;
using UnityEngine.UI;

public class TitleController : MonoBehaviour {

	public RectTransform canvasParent;
	public GameObject titleUIObj;
	public GameObject titleSubLogoObj;
	public GameObject selectStageLevelControllerObj;
	public GameObject selectPlayerControllerObj;
    public GameObject selectPlayerLevelObj;
    public GameObject gameLevelSliderObj;
	public GameObject startButtonObj;
	public GameObject bingoBulletImageObj;
	public GameObject selectLevelBoardPrefab;
    public GameObject bingoBoardPrefab;
	public GameObject shopBoardPrefab;
	public GameObject fadeCanvasObj;
	public GameObject settingBoardObj;
	public GameObject howToPlayBoardPrefab;
	public GameObject shopButtonObj;
    public GameObject helpTipsSelectLevelBoardPrefab;

	// localize
	public GameObject startButtonTextObj;
	public GameObject bingoButtonTextObj;
	public GameObject shopButtonTextObj;
	public GameObject settingButtonTextObj;
	public GameObject startButtonTextLocalObj;
	public GameObject bingoButtonTextLocalObj;
	public GameObject shopButtonTextLocalObj;
	public GameObject settingButtonTextLocalObj;

    /// <summary>
    /// These Text references are filled only by GetComponentLocalText, which runs only for the
    /// localized languages, so they stay null under the default language.
    /// </summary>
    private Text titleSubLogoObjText;
	private Text startButtonLocalText;
	private Text bingoButtonLocalText;
	private Text shopButtonLocalText;
	private Text settingButtonLocalText;

	/// <summary>
	/// Created inside the fade-in callback of DispSelectLevelBoard and destroyed in
	/// CloseSelectLevelBoard.
	/// </summary>
	private GameObject selectLevelBoardObj;
    /// <summary>
    /// The bingo and shop fields cache one instance each. Because Unity's null check is true for
    /// destroyed objects, a board destroyed elsewhere is created again on the next request.
    /// </summary>
    private GameObject bingoBoardObj;
	private GameObject shopBoardObj;

    public GameObject titleGameLevelObj;

	/// <summary>
	/// Set only when the how-to-play board is opened from the first-play path. CloseHowToPlayBoard
	/// uses it to decide whether to start the game.
	/// </summary>
	private bool onFirstPlay = false;

	public void DispTitle(){
		titleUIObj.SetActive (true);
		LocalizeProc ();
		GameLevelSlider gameLevelSlider = gameLevelSliderObj.GetComponent<GameLevelSlider> ();
		gameLevelSlider.DispGameLevel ();
		selectStageLevelControllerObj.SetActive (true);
		selectPlayerControllerObj.SetActive (true);
        selectPlayerLevelObj.SetActive(true);

		settingBoardObj.SetActive (false);

		DispBingoBulletImage ();

		// ShopButton
		if (IAPController.initStatus == Const.IAP.INIT_ON) {
			shopButtonObj.SetActive (true);
		} else {
			shopButtonObj.SetActive (false);
		}

		// The help board is shown once, only after at least one stage is cleared. It is marked
		// DONE and saved immediately so later calls skip it.
		if (ApplicationController.helpTips [Const.HelpTips.FIRST_SELECT_LEVEL] == Const.HelpTips.UNDONE && ApplicationController.clearStageLevel > 0) {
            GameObject helpTipsBoardObj = Instantiate (helpTipsSelectLevelBoardPrefab);
            helpTipsBoardObj.transform.SetParent(canvasParent, false);
            helpTipsBoardObj.transform.localPosition = new Vector3(0, 0, 0);
			ApplicationController.helpTips [Const.HelpTips.FIRST_SELECT_LEVEL] = Const.HelpTips.DONE;
			SavePlayerPrefs sPP = new SavePlayerPrefs ();
			sPP.HelpTips ();
		}
	}

	public void DispBingoBulletImage(){
		// Zero or negative counts hide the image.
		if (ApplicationController.bingoBullet > 0) {
			bingoBulletImageObj.SetActive (true);
		} else {
			bingoBulletImageObj.SetActive (false);
		}
	}

    private void SettingIpadLayout()
    {
        titleGameLevelObj.transform.localPosition = new Vector3(-350, 528, 0);
    }

	public void SetDispStartButton(bool _set){
		startButtonObj.SetActive (_set);
	}

	public void OnStartButton(){
		// Selections are saved to PlayerPrefs before the selectors are deactivated.
		SaveStageLevel ();
        PlayerPrefs.SetInt(Const.PlayerPrefsKey.PlayerNo, ApplicationController.selectPlayerNo);
        PlayerPrefs.Save();
        selectStageLevelControllerObj.SetActive(false);
		selectPlayerControllerObj.SetActive(false);
        selectPlayerLevelObj.SetActive(false);
        titleUIObj.SetActive (false);

		// On first play the flag is saved as DONE before the board opens, so the tutorial is not
		// forced again even if the app closes mid-board.
		if (ApplicationController.helpTips [Const.HelpTips.FIRST_PLAY] == Const.HelpTips.UNDONE) {
			ApplicationController.helpTips [Const.HelpTips.FIRST_PLAY] = Const.HelpTips.DONE;
			SavePlayerPrefs sPP = new SavePlayerPrefs ();
			sPP.HelpTips ();
			onFirstPlay = true;
			DispHowToPlayBoard ();
		} else {
			// Relies on a scene object named exactly GameplayController. SendMessage with no
			// options logs an error if no receiver handles GameStart.
			GameObject.Find ("GameplayController").SendMessage ("GameStart");
		}
	}

	public void DispHowToPlayBoard(){
        // Not cached, so each call creates a separate board instance.
        GameObject instanceBoard = (GameObject)Instantiate(howToPlayBoardPrefab);
        instanceBoard.transform.SetParent(canvasParent, false);
	}

	public void CloseHowToPlayBoard(){
		// Closing a board opened any other way does nothing here. Clearing the flag first keeps a
		// second close from sending GameStart twice.
		if (onFirstPlay) {
			onFirstPlay = false;
			GameObject.Find ("GameplayController").SendMessage ("GameStart");
		}
	}

	public void OnSettingButton(){
		SetPanelCollider (false);
		// The settings board is a scene object toggled on, not instantiated.
		settingBoardObj.SetActive (true);
	}

	public void OnShopButton(){
		SetPanelCollider (false);
		DispShopBoard ();
	}

	private void DispShopBoard(){
		if (shopBoardObj == null) {
            shopBoardObj = (GameObject)Instantiate(shopBoardPrefab);
            shopBoardObj.transform.SetParent(canvasParent, false);
            shopBoardObj.transform.localPosition = new Vector3(0, 0, 0);
		}
	}

    public void OnBingoButton()
    {
        SetPanelCollider(false);
        DispBingoBoard();
    }

    public void DispBingoBoard()
    {
        if (bingoBoardObj == null)
        {
            bingoBoardObj = (GameObject)Instantiate(bingoBoardPrefab);
            bingoBoardObj.transform.SetParent(canvasParent, false);
            bingoBoardObj.transform.localPosition = new Vector3(0, 0, 0);
        }
    }

	private void SaveStageLevel(){
		PlayerPrefs.SetInt (Const.PlayerPrefsKey.StageLevel, ApplicationController.stageLevel);
		PlayerPrefs.Save ();
	}

	public void DispSelectLevelBoard(){
		// The board is created inside the fade-in callback, while the screen is covered, and then
		// faded out over 0.2 seconds.
		SetPanelCollider (false);
		Fade fade = fadeCanvasObj.GetComponent<Fade> ();
		fade.FadeIn (0.3f, delegate() {
			selectLevelBoardObj = (GameObject)Instantiate (selectLevelBoardPrefab);
            selectLevelBoardObj.transform.SetParent(canvasParent, false);
            selectLevelBoardObj.transform.localPosition = new Vector3(0, 0, 0);
			fade.FadeOut (0.2f);
		});

	}

	/// <summary>
	/// Each selector is found by tag and skipped if absent. The bool is passed as the message
	/// argument.
	/// </summary>
	private void SetPanelCollider(bool _setActive){
		GameObject objLevel = GameObject.FindWithTag ("SelectStageLevelController");
		if (objLevel != null) {
			objLevel.SendMessage ("SetLevelPanelCollider", _setActive);
		}
		GameObject objPlayer = GameObject.FindWithTag ("SelectPlayerController");
		if (objPlayer != null) {
			objPlayer.SendMessage ("SetPlayerPanelCollider", _setActive);
		}
	}

	public void CloseSelectLevelBoard(){
		Fade fade = fadeCanvasObj.GetComponent<Fade> ();
		// Colliders return only after both the destroy and the 0.2 second fade-out finish, so the
		// panels stay untouchable during the transition.
		fade.FadeIn (0.3f, delegate() {
			Destroy (selectLevelBoardObj);
			fade.FadeOut (0.2f, delegate() {
				SetPanelCollider (true);
			} );
		});
	}

	private void IAPInitializedComplete(){
		// Checking activeSelf keeps the shop button from appearing while the title UI is hidden.
		if (titleUIObj.activeSelf) {
			shopButtonObj.SetActive (true);
		}
	}

	#region - LANGUAGE
	/// <summary>
	/// Both label sets are hidden first, then exactly one set is shown: the local set for the three
	/// listed languages, the default set otherwise.
	/// </summary>
	private void LocalizeProc(){

		SetActiveTextObj (false);
		SetActiveTextLocalObj (false);

		if (ApplicationController.language == Const.Language.CHINESE_SIMPLIFIED) {
			SetActiveTextLocalObj (true);
			// Components must be fetched before the texts are assigned, or the Text fields are
			// still null.
			GetComponentLocalText ();
            titleSubLogoObjText.text = "英雄 或 僵尸";
			startButtonLocalText.text = "点击开始游戏";
			bingoButtonLocalText.text = "宾果游戏";
			shopButtonLocalText.text = "商店";
			settingButtonLocalText.text = "设置";
		} else if (ApplicationController.language == Const.Language.CHINESE_TRADITIONAL) {				
			SetActiveTextLocalObj (true);
			GetComponentLocalText ();
            titleSubLogoObjText.text = "英雄 或 僵屍";
			startButtonLocalText.text = "點擊開始遊戲";
			bingoButtonLocalText.text = "賓果遊戲";
			shopButtonLocalText.text = "商店";
			settingButtonLocalText.text = "設置";
		} else if (ApplicationController.language == Const.Language.KOREAN) {				
			SetActiveTextLocalObj (true);
			GetComponentLocalText ();
			titleSubLogoObjText.text = "영웅 또는 좀비";
			startButtonLocalText.text = "눌러서 플레이";
			bingoButtonLocalText.text = "빙고";
			shopButtonLocalText.text = "상점";
			settingButtonLocalText.text = "설정";
		} else {
			SetActiveTextObj (true);
		}
	}

	private void SetActiveTextObj(bool _bool){
		startButtonTextObj.SetActive (_bool);
		bingoButtonTextObj.SetActive (_bool);
		shopButtonTextObj.SetActive (_bool);
		settingButtonTextObj.SetActive (_bool);
	}

	private void SetActiveTextLocalObj(bool _bool){
		startButtonTextLocalObj.SetActive (_bool);
		bingoButtonTextLocalObj.SetActive (_bool);
		shopButtonTextLocalObj.SetActive (_bool);
		settingButtonTextLocalObj.SetActive (_bool);
        // The sub-logo belongs to the local set, so it is visible only under a localized language.
        titleSubLogoObj.SetActive(_bool);
	}

	private void GetComponentLocalText(){
        titleSubLogoObjText = titleSubLogoObj.GetComponent<Text>();
		startButtonLocalText = startButtonTextLocalObj.GetComponent<Text> ();
		bingoButtonLocalText = bingoButtonTextLocalObj.GetComponent<Text> ();
		shopButtonLocalText = shopButtonTextLocalObj.GetComponent<Text> ();
		settingButtonLocalText = settingButtonTextLocalObj.GetComponent<Text> ();
	}
	#endregion
}
