/*
 * A language picker panel that slides in, lets the player choose one of five languages, and slides
 * out again. Each language button stores the choice in ApplicationController and PlayerPrefs, then
 * refreshes the title label and moves the mark image to that language. DispBoard and the iTween
 * callbacks are private and nothing here calls DispBoard, so they are reached by message. When the
 * panel has left, it sends DispBoard to its parent.
 */
using UnityEngine;
using UnityEngine.UI;

public class LanguageBoard : MonoBehaviour {
	public GameObject	m_TitleTextObj;
	public GameObject	m_TitleTextLocalObj;
	public GameObject	m_MarkImageObj;
	public GameObject	m_CloseButtonObj;
	/// <summary>
	/// Cached in Awake, so the board must have a parent when it wakes.
	/// </summary>
	private	GameObject	m_ParentObj;

	/// <summary>
	/// The close button stays hidden until the slide-in finishes in StartMoveBackComplete.
	/// </summary>
	void Awake() {
		m_ParentObj = gameObject.transform.parent.gameObject;
		m_CloseButtonObj.SetActive(false);
		LocalizeProc();
	}

	/// <summary>
	/// Overshoots to x = -20 in 0.2 s, then StartMoveComplete settles it at x = 0 in 0.1 s.
	/// </summary>
	private void DispBoard() {
		iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(-20.0f, 0.0f, 0.0f),
												"time", 0.2f,
												"easeType", iTween.EaseType.easeOutSine,
												"isLocal", true,
												"oncomplete", "StartMoveComplete",
												"oncompletetarget", gameObject));
	}

	private void StartMoveComplete() {
		iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(0.0f, 0.0f, 0.0f),
												"time", 0.1f,
												"easeType", iTween.EaseType.easeOutSine,
												"isLocal", true,
												"oncomplete", "StartMoveBackComplete",
												"oncompletetarget", gameObject));
	}

	private void StartMoveBackComplete() {
		m_CloseButtonObj.SetActive(true);
	}

	/// <summary>
	/// Returns early when English is already current, so nothing is rewritten; the other language
	/// handlers follow the same pattern.
	/// </summary>
	public void OnEnglishButton() {
		if (ApplicationController.language == Const.Language.ENGLISH) {
			return;
		}
		SaveLanguage(Const.Language.ENGLISH);
		LocalizeProc();
	}

	/// <summary>
	/// Saves at once so the choice survives the app being closed.
	/// </summary>
	private void SaveLanguage(int _language) {
		ApplicationController.language = _language;
		PlayerPrefs.SetInt(Const.PlayerPrefsKey.Language, ApplicationController.language);
		PlayerPrefs.Save();
	}

	public void OnJapaneseButton() {
		if (ApplicationController.language == Const.Language.JAPANESE) {
			return;
		}
		SaveLanguage(Const.Language.JAPANESE);
		LocalizeProc();
	}

	public void OnChineseSimplifiedButton() {
		if (ApplicationController.language == Const.Language.CHINESE_SIMPLIFIED) {
			return;
		}
		SaveLanguage(Const.Language.CHINESE_SIMPLIFIED);
		LocalizeProc();
	}

	public void OnChineseTraditionalButton() {
		if (ApplicationController.language == Const.Language.CHINESE_TRADITIONAL) {
			return;
		}
		SaveLanguage(Const.Language.CHINESE_TRADITIONAL);
		LocalizeProc();
	}

	public void OnKoreanButton() {
		if (ApplicationController.language == Const.Language.KOREAN) {
			return;
		}
		SaveLanguage(Const.Language.KOREAN);
		LocalizeProc();
	}

	/// <summary>
	/// Reverses the entrance by nudging to x = -20, then MoveCloseStartComplete slides the board
	/// out to x = 800; after that the parent's own DispBoard is messaged, not this one.
	/// </summary>
	public void OnCloseButton() {
		m_CloseButtonObj.SetActive(false);

		iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(-20.0f, 0.0f, 0.0f),
												"time", 0.1f,
												"easeType", iTween.EaseType.easeOutSine,
												"isLocal", true,
												"oncomplete", "MoveCloseStartComplete",
												"oncompletetarget", gameObject));
	}

	private void MoveCloseStartComplete() {
		iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(800.0f, 0.0f, 0.0f),
												"time", 0.2f,
												"easeType", iTween.EaseType.easeOutSine,
												"isLocal", true,
												"oncomplete", "MoveCloseComplete",
												"oncompletetarget", gameObject));
	}

	private void MoveCloseComplete() {
		m_ParentObj.SendMessage("DispBoard");
	}

	/// <summary>
	/// English and Japanese use the default title object. The three other languages use the local
	/// Text with strings set here. Any other value falls back to the default title.
	/// </summary>
	private void LocalizeProc() {
		if (ApplicationController.language == Const.Language.ENGLISH  || 
			ApplicationController.language == Const.Language.JAPANESE) {
			m_TitleTextObj.SetActive(true);
			m_TitleTextLocalObj.SetActive(false);
		} else {
			m_TitleTextObj.SetActive(false);
			m_TitleTextLocalObj.SetActive(true);
			Text text = m_TitleTextLocalObj.GetComponent<Text>();
			if (ApplicationController.language == Const.Language.CHINESE_SIMPLIFIED) {
				text.text = "语言";
			} else if (ApplicationController.language == Const.Language.CHINESE_TRADITIONAL) {
				text.text = "語言";
			} else if (ApplicationController.language == Const.Language.KOREAN) {
				text.text = "언어";
			} else {
				m_TitleTextObj.SetActive(true);
				m_TitleTextLocalObj.SetActive(false);
			}
		}
		SetMarkImage();
	}

	/// <summary>
	/// Mark positions step down by 100 units in the order of the handlers above, from 240 for
	/// English to -160 for Korean; any other language hides the mark.
	/// </summary>
	private void SetMarkImage() {
		m_MarkImageObj.SetActive(true);
		if (ApplicationController.language == Const.Language.ENGLISH) {
			m_MarkImageObj.transform.localPosition = new Vector3(0.0f, 240.0f, 0.0f);
		} else if (ApplicationController.language == Const.Language.JAPANESE) {
			m_MarkImageObj.transform.localPosition = new Vector3(0.0f, 140.0f, 0.0f);
		} else if (ApplicationController.language == Const.Language.CHINESE_SIMPLIFIED) {
			m_MarkImageObj.transform.localPosition = new Vector3(0.0f, 40.0f, 0.0f);
		} else if (ApplicationController.language == Const.Language.CHINESE_TRADITIONAL) {
			m_MarkImageObj.transform.localPosition = new Vector3(0.0f, -60.0f, 0.0f);
		} else if (ApplicationController.language == Const.Language.KOREAN) {
			m_MarkImageObj.transform.localPosition = new Vector3(0.0f, -160.0f, 0.0f);
		} else {
			m_MarkImageObj.SetActive(false);
		}
	}
}
