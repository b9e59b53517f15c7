/*
 * Runs the pause dialog's pop-in and pop-out animation and saves volume changes when the dialog
 * closes. OnEnable shrinks the board, hides the close button, shows the localized title and loads
 * the sliders, then starts a chain that Update walks through one flag at a time: grow to 1.1,
 * settle to 1, and, after OnPlayButton, grow to 1.1 again and shrink to 0.3. All four steps share
 * timer, which is advanced with real elapsed time from CalcRealDeltaTime, so the motion does not
 * depend on Time.timeScale. The last step writes changed volumes to PlayerPrefs and asks the
 * GameplayController object to end the pause.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseBoard : MonoBehaviour {

	public GameObject boardObj;
	public GameObject closeButtonObj;
	public Slider musicVolumeSlider;
	public Slider effectVolumeSlider;

	/// <summary>
	/// Lerp fraction for the current step, reset to 0 when one step hands over to the next.
	/// </summary>
	private float timer ;
	private float realDeltaTime;
	private float lastRealTime;

	private bool onScaleUp;
	private bool onScaleDown;
	private bool onCloseScaleUp;
	private bool onCloseScaleDown;

	private float musicVolumeBK;
	private float effectVolumeBK;

	public GameObject m_TextObj;
	public GameObject m_TextObjzhcn;
	public GameObject m_TextObjzhtw;
	public GameObject m_TextObjko;
	public GameObject m_SlashImageObj;

	private void OnEnable () {
		boardObj.transform.localScale = new Vector3 (0.3f, 0.3f, 0.3f);
		closeButtonObj.SetActive (false);
		
		LocalizeProc ();

		musicVolumeSlider.value = ApplicationController.musicVolume;
		effectVolumeSlider.value = ApplicationController.effectVolume;
		timer = 0f;
		lastRealTime = 0f;
		onScaleUp = true;
	}

	private void Update () {
		if (onScaleUp) {
			if (timer >= 1.0f) {
				onScaleUp = false;
				timer = 0;
				onScaleDown = true;
			} else {
				boardObj.transform.localScale = Vector3.Lerp(new Vector3(0.3f, 0.3f, 0.3f), new Vector3(1.1f, 1.1f, 1.1f) ,timer);
			}
			CalcRealDeltaTime();
			// At 5 per second the grow from 0.3 to 1.1 takes about 0.2 s; for example, a 0.05 s
			// frame adds 0.25.
			timer += realDeltaTime * 5.0f;
		}
		if (onScaleDown) {
			if (timer >= 1.0f) {
				onScaleDown = false;
				boardObj.transform.localScale = new Vector3(1, 1, 1);
			} else {
				boardObj.transform.localScale = Vector3.Lerp(new Vector3(1.1f, 1.1f, 1.1f), new Vector3(1, 1, 1) ,timer);
				// The backups are retaken on each frame of the settle step, so the check at close
				// compares against the volumes from when the board opened.
				musicVolumeBK = ApplicationController.musicVolume;
				effectVolumeBK = ApplicationController.effectVolume;
				closeButtonObj.SetActive (true);
			}
			CalcRealDeltaTime();
			timer += realDeltaTime * 10.0f;
		}

		if (onCloseScaleUp) {
			if (timer >= 1.0f) {
				onCloseScaleUp = false;
				timer = 0;
				onCloseScaleDown = true;
			} else {
				boardObj.transform.localScale = Vector3.Lerp(new Vector3(1f, 1f, 1f), new Vector3(1.1f, 1.1f, 1.1f), timer);
			}
			CalcRealDeltaTime();
			timer += realDeltaTime * 10.0f;
		}
		if (onCloseScaleDown) {
			if (timer >= 1.0f) {
				onCloseScaleDown = false;
				// A volume is written only if it differs from its backup.
				if (ApplicationController.musicVolume != musicVolumeBK) {
					PlayerPrefs.SetFloat (Const.PlayerPrefsKey.MusicVolume, ApplicationController.musicVolume);
					PlayerPrefs.Save ();
				}
				if (ApplicationController.effectVolume != effectVolumeBK) {
					PlayerPrefs.SetFloat (Const.PlayerPrefsKey.EffectVolume, ApplicationController.effectVolume);
					PlayerPrefs.Save ();
				}

				//ポーズ解除メソッド呼び出し
				GameObject.Find ("GameplayController").SendMessage ("ReleasePauseGame");

			} else {
				boardObj.transform.localScale = Vector3.Lerp(new Vector3(1.1f, 1.1f, 1.1f), new Vector3(0.3f, 0.3f, 0.3f), timer);
			}
			CalcRealDeltaTime();
			timer += realDeltaTime * 5.0f;
		}
	}
		
	private void CalcRealDeltaTime() {
		// Zero means there is no previous sample, and OnEnable sets it, so the first call after
		// enabling yields a delta of 0 rather than the whole time since startup.
		if (lastRealTime == 0f) {
			lastRealTime = Time.realtimeSinceStartup;
		}
		realDeltaTime = Time.realtimeSinceStartup - lastRealTime;
		lastRealTime = Time.realtimeSinceStartup;
	}

	/// <summary>
	/// Hiding the close button first keeps a second press from restarting the close steps.
	/// </summary>
	public void OnPlayButton () {
		closeButtonObj.SetActive (false);
		timer = 0;
		onCloseScaleUp = true;
	}

	private void LocalizeProc () {
		// Turns every label off and then turns on one by language; any language other than the two
		// Chinese variants and Korean gets the default text plus the slash image.
		m_TextObj.SetActive (false);
		m_TextObjzhcn.SetActive (false);
		m_TextObjzhtw.SetActive (false);
		m_TextObjko.SetActive (false);
		m_SlashImageObj.SetActive (false);

		if (ApplicationController.language == Const.Language.CHINESE_SIMPLIFIED) {
			m_TextObjzhcn.SetActive (true);
		} else if (ApplicationController.language == Const.Language.CHINESE_TRADITIONAL) {
			m_TextObjzhtw.SetActive (true);
		} else if (ApplicationController.language == Const.Language.KOREAN) {
			m_TextObjko.SetActive (true);
		} else {
			m_TextObj.SetActive (true);
			m_SlashImageObj.SetActive (true);
		}
	}

}
