/*
 * Shows one hero model at a time, chosen by the static ApplicationController.selectPlayerNo. A
 * flick steps that index with wraparound. DispCharacterInfo then shows and turns only the chosen
 * model, writes its name in the current language, and lets the start and power-up buttons appear
 * only for an unlocked hero. The flick handler is attached in OnEnable and detached in OnDisable,
 * so a FlickGesture must be on the same object before it is enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using TouchScript.Gestures;

public class SelectPlayerController : MonoBehaviour
{
	public SelectPlayer[] m_SelectPlayers;		// ヒーロー (ApplicationController.selectPlayerNo の順)
	public MeshCollider m_PlayerPanelCollider;	// フリック用パネル
	public Text m_CharacterNameText;			// ヒーロー名
	public GameObject m_PowerUpButtonObj;		// パワーアップボタン

	private SelectPlayer turnPlayer;			// 回転中のヒーロー

	private void OnEnable ()
	{
		GetComponent<FlickGesture> ().Flicked += HandleFlick;
		DispCharacterInfo ();
	}

	private void OnDisable ()
	{
		GetComponent<FlickGesture> ().Flicked -= HandleFlick;
	}

	/******************/
	/* フリックでヒーロー選択
	/* ****************/
	private void HandleFlick (object sender, System.EventArgs e)
	{
		FlickGesture gesture = sender as FlickGesture;
		int count = m_SelectPlayers.Length;
		// A flick to the left moves to the next hero. Any other flick, including x of 0, moves
		// back one.
		int step = (gesture.ScreenFlickVector.x < 0) ? 1 : -1;
		// Adding count keeps the value from going negative before the modulo. Example: count 10
		// and index 0, flicked right, gives (0 - 1 + 10) % 10 = 9.
		ApplicationController.selectPlayerNo = (ApplicationController.selectPlayerNo + step + count) % count;
		DispCharacterInfo ();
	}

	public void SetPlayerPanelCollider (bool _active)
	{
		m_PlayerPanelCollider.enabled = _active;
	}

	/******************/
	/* 選択中ヒーローの表示
	/* ****************/
	public void DispCharacterInfo ()
	{
		int no = ApplicationController.selectPlayerNo;
		// Models are only swapped when the hero changes, so calling this again keeps the current
		// one turning.
		if (turnPlayer != m_SelectPlayers [no]) {
			if (turnPlayer != null) {
				turnPlayer.StopTurnCharacter ();
			}
			for (int i = 0; i < m_SelectPlayers.Length; i++) {
				m_SelectPlayers [i].gameObject.SetActive (i == no);
			}
			turnPlayer = m_SelectPlayers [no];
			turnPlayer.StartTurnCharacter ();
		}

		GetCharacterInfo getCharacterInfo = new GetCharacterInfo ();
		if (ApplicationController.language == Const.Language.CHINESE_SIMPLIFIED) {
			m_CharacterNameText.text = getCharacterInfo.CharacterNameZhcn (no);
		} else if (ApplicationController.language == Const.Language.CHINESE_TRADITIONAL) {
			m_CharacterNameText.text = getCharacterInfo.CharacterNameZhtw (no);
		} else if (ApplicationController.language == Const.Language.KOREAN) {
			m_CharacterNameText.text = getCharacterInfo.CharacterNameKo (no);
		} else {
			m_CharacterNameText.text = getCharacterInfo.CharacterName (no);
		}

		// 未解放のヒーローはスタートもパワーアップもできない
		bool unlocked = ApplicationController.playerLevel [no] > 0;
		GameObject.FindWithTag ("TitleController").GetComponent<TitleController> ().SetDispStartButton (unlocked);
		m_PowerUpButtonObj.GetComponent<PowerUpButton> ().starObj.GetComponent<SelectPlayerDispStar> ().DispStar (ApplicationController.playerLevel [no]);
		// Switching it off first makes an unlocked hero's button go through a disable and enable
		// again, even if it was already shown.
		m_PowerUpButtonObj.SetActive (false);
		m_PowerUpButtonObj.SetActive (unlocked);
	}
}
