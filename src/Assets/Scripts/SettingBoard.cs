/*
 * Settings panel that slides in from the right each time it is enabled, fills the volume sliders
 * and version number, and localizes its labels. Each iTween move names the next step as its
 * oncomplete callback. Opening, closing and handing off to the language board each run as two
 * moves followed by a finishing method. Volumes are captured after the opening move and compared
 * on close, so PlayerPrefs is written only for a changed value. Closing tells the title,
 * player-select and stage-level objects to refresh, then deactivates this object.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class SettingBoard : MonoBehaviour {

	public GameObject m_BoardObj;
	public GameObject m_LanguageBoardObj;
	public GameObject m_CloseButtonObj;

	public Slider m_MusicVolumeSlider;
	public Slider m_EffectVolumeSlider;
	public TextMeshProUGUI versionNoText;

	public GameObject m_TitleTextObj;
	public GameObject m_MusicVolumeTitleTextObj;
	public GameObject m_EffectVolumeTitleTextObj;
	public GameObject m_SoundButtonTextObj;
	public GameObject m_HowToPlayButtonTextObj;
	public GameObject m_LanguageButtonTextObj;
	public GameObject m_MoreAppsButtonTextObj;
	public GameObject m_SlashImageObj;

	public GameObject m_TitleTextLocalObj;
	public GameObject m_MusicVolumeTitleTextLocalObj;
	public GameObject m_EffectVolumeTitleTextLocalObj;
	public GameObject m_SoundButtonTextLocalObj;
	public GameObject m_HowToPlayButtonTextLocalObj;
	public GameObject m_LanguageButtonTextLocalObj;
	public GameObject m_MoreAppsButtonTextLocalObj;

	/// <summary>
	/// Volumes as they were when the board finished opening. MoveCloseComplete compares against
	/// these to decide what to save.
	/// </summary>
	private float musicVolumeBK;
	private float effectVolumeBK;

	void OnEnable() {
		// Both boards start off-screen at x 800, so the slide-in starts from there. The close
		// button stays hidden until the move ends, so it cannot be pressed mid-animation.
		m_BoardObj.transform.localPosition = new Vector3(800f, 0, 0);
		m_LanguageBoardObj.transform.localPosition = new Vector3(800f, 0, 0);
		m_CloseButtonObj.SetActive(false);

		// This class only reads the ApplicationController volumes. MoveCloseComplete saves
		// whatever they hold when the board closes.
		m_MusicVolumeSlider.value = ApplicationController.musicVolume;
		m_EffectVolumeSlider.value = ApplicationController.effectVolume;

		string _versionNo = ApplicationController.versionNo.ToString();
		// Each digit of versionNo becomes one part, so 123 shows as 1.2.3. This needs at least
		// three digits; any digits past the third are not shown.
		versionNoText.text = _versionNo.Substring(0,1) + "." + _versionNo.Substring(1,1) + "." + _versionNo.Substring(2,1);

		DispBoard();
	}

	void DispBoard() {
		LocalizeProc();

		// Overshoots to x -20 in 0.2 s. StartMoveComplete then settles the board at 0 in 0.1 s.
		iTween.MoveTo(m_BoardObj, iTween.Hash("position",new Vector3(-20f, 0f, 0f),"time", 0.2f,"easeType", iTween.EaseType.easeOutBack,"isLocal",true,
		                                          "oncomplete","StartMoveComplete","oncompletetarget",this.gameObject));
	}
	
	void StartMoveComplete() {
		iTween.MoveTo(m_BoardObj, iTween.Hash("position",new Vector3(0f, 0f, 0f),"time", 0.1f,"easeType", iTween.EaseType.easeOutBack,"isLocal",true,
		                                          "oncomplete","StartMoveBackComplete","oncompletetarget",this.gameObject));
	}
	
	void StartMoveBackComplete() {
		// Baselines are taken here, after the opening move, rather than in OnEnable.
		musicVolumeBK = ApplicationController.musicVolume;
		effectVolumeBK = ApplicationController.effectVolume;
		m_CloseButtonObj.SetActive(true);
	}

	public void OnHowToPlayButton() {
		GameObject.FindWithTag("TitleController").SendMessage("DispHowToPlayBoard");
	}

	public void OnLanguageButton() {
		// Hides the close button while the board leaves. The language board is shown only after
		// the move out completes, through SettingBoardMoveOutComplete.
		m_CloseButtonObj.SetActive(false);
		SettingBoardMoveOutStart();
	}

	public void OnMoreAppsButton() {
		//Moreアプリ：Google Playのデベロッパーページ
		Application.OpenURL("https://play.google.com/store/apps/developer?id=EXAMPLE+DEVELOPER");
	}

	/// <summary>
	/// Sets saved progress to fixed high values and writes each one to PlayerPrefs, with a single
	/// Save at the end.
	/// </summary>
	public void OnDebugButton() {
		//コインを沢山にする
		ApplicationController.coinCount = 100000;
		PlayerPrefs.SetInt(Const.PlayerPrefsKey.CoinCount, ApplicationController.coinCount);
		//要塞レベルMAXにする
		ApplicationController.fortLevel = 3;
		PlayerPrefs.SetInt(Const.PlayerPrefsKey.FortLevel, ApplicationController.fortLevel);
		//キャラレベルをMAXにする
		for (int elementindex = 0; elementindex < ApplicationController.playerLevel.Length; elementindex++) {
			ApplicationController.playerLevel[elementindex] = 4;
		}
		SavePlayerPrefs _savePlayerPrefs = new SavePlayerPrefs();
		_savePlayerPrefs.PlayerLevel();
		//クリアステージをMAXにする
		ApplicationController.clearStageLevel = 30;
		PlayerPrefs.SetInt(Const.PlayerPrefsKey.ClearStageLevel, ApplicationController.clearStageLevel);
		//無限モードオープン
		ApplicationController.levelInfinity = Const.LevelInfinity.OPEN;
		PlayerPrefs.SetInt(Const.PlayerPrefsKey.LevelInfinity, ApplicationController.levelInfinity);
		//弾丸をビンゴボーナスの最大数にする
		ApplicationController.bingoBullet = 30;
		PlayerPrefs.SetInt(Const.PlayerPrefsKey.BingoBullet, ApplicationController.bingoBullet);
		//チャージ開始
		ApplicationController.chargeOn = Const.Charge.CHARGE_ON;
		PlayerPrefs.SetInt(Const.PlayerPrefsKey.ChargeOn, ApplicationController.chargeOn);

		PlayerPrefs.Save();
	}

	public void OnCloseButton() {
		m_CloseButtonObj.SetActive(false);
		// Same two-step pattern as opening, reversed: overshoot to -20 in 0.1 s, then out to 800
		// in 0.2 s.
		iTween.MoveTo(m_BoardObj, iTween.Hash("position",new Vector3(-20f, 0f, 0f),"time",0.1f,"easeType", iTween.EaseType.easeOutBack,"isLocal",true,
		                                      "oncomplete","MoveCloseStartComplete","oncompletetarget",this.gameObject));
	}
	
	void MoveCloseStartComplete() {
		iTween.MoveTo(m_BoardObj, iTween.Hash("position",new Vector3(800f, 0f, 0f),"time",0.2f,"easeType", iTween.EaseType.easeOutBack,"isLocal",true,
		                                      "oncomplete","MoveCloseComplete","oncompletetarget",this.gameObject));
	}
	
	void MoveCloseComplete() {
		// Each volume is written only if it differs from the value taken when the board opened.
		if (ApplicationController.musicVolume != musicVolumeBK) {
			PlayerPrefs.SetFloat(Const.PlayerPrefsKey.MusicVolume, ApplicationController.musicVolume);
			PlayerPrefs.Save();
		}
		if (ApplicationController.effectVolume != effectVolumeBK) {
			PlayerPrefs.SetFloat(Const.PlayerPrefsKey.EffectVolume, ApplicationController.effectVolume);
			PlayerPrefs.Save();
		}
		// Re-enables the title panel collider and asks the title, player-select and stage-level
		// objects to redraw, so settings changed here reach them. Each tag must match an active
		// object, because FindWithTag returns null otherwise.
		GameObject.FindWithTag("TitleController").SendMessage("SetPanelCollider", true);
		GameObject.FindWithTag("TitleController").SendMessage("LocalizeProc");
		GameObject.FindWithTag("SelectPlayerController").SendMessage("DispCharacterInfo");
		GameObject.FindWithTag("SelectStageLevelController").SendMessage("DispStageLevelUI");
		// Deactivating means the next SetActive(true) runs OnEnable, and the opening animation,
		// again.
		this.gameObject.SetActive(false);
	}

	void SettingBoardMoveOutStart() {
		iTween.MoveTo(m_BoardObj,iTween.Hash("position",new Vector3(-20f, 0f, 0f),"time",0.1f,"easeType", iTween.EaseType.easeOutBack,"isLocal",true,
		                                          "oncomplete","SettingBoardMoveOutStartComplete","oncompletetarget",this.gameObject));
	}
	
	void SettingBoardMoveOutStartComplete() {
		// Leaves the board at x 800, where OnEnable also parks it, before the language board is
		// asked to show.
		iTween.MoveTo(m_BoardObj,iTween.Hash("position",new Vector3(800f,0f,0f),"time",0.2f,"easeType",iTween.EaseType.easeOutBack,"isLocal",true,
		                                          "oncomplete","SettingBoardMoveOutComplete","oncompletetarget",this.gameObject));
	}
	
	void SettingBoardMoveOutComplete() {
		m_LanguageBoardObj.SendMessage("DispBoard");
	}

	void LocalizeProc() {
		// Same language split as the title. English and Japanese show the prebuilt text objects.
		// Chinese and Korean show the Text objects filled with literals. Other languages switch
		// back to the prebuilt ones.
		if (ApplicationController.language == Const.Language.ENGLISH || 
			ApplicationController.language == Const.Language.JAPANESE) {
			DispTextObj(true, false);
		}
		else {
			DispTextObj(false, true);

			// Components are fetched on every call, so each local object must carry a Text
			// component.
			Text _titleText = m_TitleTextLocalObj.GetComponent<Text>();
			Text _musicVolumeTitleText = m_MusicVolumeTitleTextLocalObj.GetComponent<Text>();
			Text _effectVolumeTitleText = m_EffectVolumeTitleTextLocalObj.GetComponent<Text>();
			Text _soundButtonText = m_SoundButtonTextLocalObj.GetComponent<Text>();
			Text _howToPlayButtonText = m_HowToPlayButtonTextLocalObj.GetComponent<Text>();
			Text _languageButtonText = m_LanguageButtonTextLocalObj.GetComponent<Text>();
			Text _moreAppsButtonText = m_MoreAppsButtonTextLocalObj.GetComponent<Text>();

			if (ApplicationController.language == Const.Language.CHINESE_SIMPLIFIED) {
				_titleText.text = "设置";
				_musicVolumeTitleText.text = "音乐音量";
				_effectVolumeTitleText.text = "效果音量";
				_soundButtonText.text = "声音 开 / 关";
				_howToPlayButtonText.text = "怎么玩";
				_languageButtonText.text = "语言";
				_moreAppsButtonText.text = "更多应用程序";
			}
			else if (ApplicationController.language == Const.Language.CHINESE_TRADITIONAL) {
				_titleText.text = "設置";
				_musicVolumeTitleText.text = "音樂音量";
				_effectVolumeTitleText.text = "效果音量";
				_soundButtonText.text = "聲音 開 / 關";
				_howToPlayButtonText.text = "怎麽玩";
				_languageButtonText.text = "語言";
				_moreAppsButtonText.text = "更多應用程序";
			}
			else if (ApplicationController.language == Const.Language.KOREAN) {
				_titleText.text = "설정";
				_musicVolumeTitleText.text = "음악 볼륨";
				_effectVolumeTitleText.text = "효과 볼륨";
				_soundButtonText.text = "소리 켜기 / 끄기";
				_howToPlayButtonText.text = "게임 방법";
				_languageButtonText.text = "언어";
				_moreAppsButtonText.text = "더 많은 어플";
			}
			else {
				// Undoes the switch made above, for languages that have no literals here.
				DispTextObj(true, false);
			}
		}
	}

	/// <summary>
	/// Toggles the prebuilt labels, including the slash image, and the local Text labels as two
	/// groups. Callers pass opposite flags, so only one group shows.
	/// </summary>
	void DispTextObj(bool _onDisp, bool _onLocalDisp) {
		m_TitleTextObj.SetActive(_onDisp);
		m_MusicVolumeTitleTextObj.SetActive(_onDisp);
		m_EffectVolumeTitleTextObj.SetActive(_onDisp);
		m_SoundButtonTextObj.SetActive(_onDisp);
		m_HowToPlayButtonTextObj.SetActive(_onDisp);
		m_LanguageButtonTextObj.SetActive(_onDisp);
		m_MoreAppsButtonTextObj.SetActive(_onDisp);
		m_SlashImageObj.SetActive(_onDisp);

		m_TitleTextLocalObj.SetActive(_onLocalDisp);
		m_MusicVolumeTitleTextLocalObj.SetActive(_onLocalDisp);
		m_EffectVolumeTitleTextLocalObj.SetActive(_onLocalDisp);
		m_SoundButtonTextLocalObj.SetActive(_onLocalDisp);
		m_HowToPlayButtonTextLocalObj.SetActive(_onLocalDisp);
		m_LanguageButtonTextLocalObj.SetActive(_onLocalDisp);
		m_MoreAppsButtonTextLocalObj.SetActive(_onLocalDisp);
	}
}
