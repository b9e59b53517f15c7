/*
 * Drives a title-screen panel that shows the current stage level and its awards and, once the
 * infinite mode is unlocked, a second panel beside it that a horizontal flick brings into focus.
 * OnEnable subscribes to the flick gesture and lays out both panels from
 * ApplicationController.levelInfinity. A flick only sets a flag and resets a timer, and Update
 * then animates the two panels over about a third of a second. When the animation ends, the layout
 * snaps to its final values and the new levelInfinity state is saved to PlayerPrefs. ChangeLevel,
 * SetLevelPanelCollider and OnSelectLevelButton are public entry points for refreshing the text,
 * toggling input and opening the level board.
 */
using UnityEngine;
using UnityEngine.UI;
using TouchScript.Gestures;
using TMPro;

public class SelectStageLevelController : MonoBehaviour {

	public GameObject	m_LevelSelectObj;
	public GameObject	m_LevelInfinityObj;
	public GameObject	m_InfiniteTextObj;
	public GameObject	m_InfiniteTextLocalObj;
	public Text			m_InfiniteLocalText;
	public GameObject 	m_StageLevelUIObj;
	public TextMeshProUGUI 	m_LevelSelectLevelText;
	public GameObject	m_LevelSelectAwardsObj;
	public MeshCollider	m_SelectStageLevelCollider;
	public MeshCollider	m_RightPanelCollider;
	public MeshCollider	m_LeftPanelCollider;
	/// <summary>
	/// At most one of these flags is set at a time, because both flick handlers return early while
	/// either is true.
	/// </summary>
	private bool		m_OnRightFlick;
	private bool		m_OnLeftFlick;
	/// <summary>
	/// Interpolation factor for the running animation, reset to zero when a flick starts.
	/// </summary>
	private float		m_Timer;

	private void OnEnable() {

		// Removed again in OnDisable, so enabling the object again does not stack duplicate
		// handlers.
		this.GetComponent<FlickGesture>().Flicked += new System.EventHandler<System.EventArgs>(HandleFlick);
		DispStageLevelUI();
	}

	private void DispStageLevelUI() {

		m_StageLevelUIObj.SetActive(true);
		m_StageLevelUIObj.transform.SetAsLastSibling();
		m_LevelSelectLevelText.text = ApplicationController.stageLevel.ToString();
		m_LevelSelectAwardsObj.SendMessage("SetAwards", ApplicationController.stageLevel);

		// CLOSE hides the infinite panel and centres the regular panel at full size.
		if(ApplicationController.levelInfinity == Const.LevelInfinity.CLOSE) {
			m_LevelInfinityObj.SetActive(false);
			m_LevelSelectObj.transform.localPosition = new Vector3(0, 220, 0);
			m_LevelSelectObj.transform.localScale = new Vector3(1, 1, 1);
		}else { //OPEN or SELECT
			m_LevelInfinityObj.SetActive(true);
			SetInfiniteText();
			// SELECT means the infinite panel has focus, so it is centred at full size and the
			// regular panel shrinks to half size at x = -240.
			if(ApplicationController.levelInfinity == Const.LevelInfinity.SELECT) {
				SetLevelInfinityPositionAndScale();
			}else {
				SetLevelSelectPositionAndScale();
			}
		}
	}

	private void SetLevelSelectPositionAndScale() {

		m_LevelSelectObj.transform.localPosition = new Vector3(0, 220, 0);
		m_LevelSelectObj.transform.localScale = new Vector3(1, 1, 1);
		// The two layout methods mirror each other, and the Lerp endpoints in the flick procedures
		// must match them, or the snap at the end of an animation jumps.
		m_LevelInfinityObj.transform.localPosition = new Vector3(240, 220, 0);
		m_LevelInfinityObj.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
	}

	private void SetLevelInfinityPositionAndScale() {

		m_LevelSelectObj.transform.localPosition = new Vector3(-240, 220, 0);
		m_LevelSelectObj.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		m_LevelInfinityObj.transform.localPosition = new Vector3(0, 220, 0);
		m_LevelInfinityObj.transform.localScale = new Vector3(1, 1, 1);
	}

	private void OnDisable() {

		this.GetComponent<FlickGesture>().Flicked -= HandleFlick;
	}

	private void HandleFlick(object sender, System.EventArgs e) {

		FlickGesture gesture = sender as FlickGesture;
		// A flick toward the left (negative x) pulls the right-hand infinite panel into the
		// centre, which is why it calls HandleRightFlick.
		if(gesture.ScreenFlickVector.x < 0) {
			HandleRightFlick();
		}else {
			HandleLeftFlick();
		}
	}

	public void HandleRightFlick() {

		if(m_OnRightFlick || m_OnLeftFlick) {return;}
		// Together with the next check, a right flick can only start from the OPEN state.
		if(ApplicationController.levelInfinity == Const.LevelInfinity.CLOSE) {return;}
		if(ApplicationController.levelInfinity == Const.LevelInfinity.SELECT) {return;}

		m_Timer = 0f;
		m_OnRightFlick = true;
	}

	public void HandleLeftFlick() {

		if(m_OnRightFlick || m_OnLeftFlick) {return;}
		if(ApplicationController.levelInfinity == Const.LevelInfinity.CLOSE) {return;}
		// A left flick can only start from the SELECT state.
		if(ApplicationController.levelInfinity != Const.LevelInfinity.SELECT) {return;}

		m_Timer = 0f;
		m_OnLeftFlick = true;
	}

	private void Update() {

		if(m_OnRightFlick) {
			RightFlickProc();
		}
		if(m_OnLeftFlick) {
			LeftFlickProc();
		}
	}

	private void RightFlickProc() {

		// At 60 fps, deltaTime is about 0.0167, so the timer gains about 0.05 per frame and
		// reaches 1 after about 20 frames. Vector3.Lerp clamps values above 1, so overshoot on the
		// last frame stays at the end values.
		m_Timer += Time.deltaTime * 3;
		m_LevelSelectObj.transform.localPosition = Vector3.Lerp(new Vector3(0, 220, 0) , new Vector3(-240, 220, 0), m_Timer);
		m_LevelSelectObj.transform.localScale = Vector3.Lerp(new Vector3(1, 1, 1) , new Vector3(0.5f, 0.5f, 0.5f), m_Timer);
		m_LevelInfinityObj.transform.localPosition = Vector3.Lerp(new Vector3(240, 220, 0) , new Vector3(0, 220, 0), m_Timer);
		m_LevelInfinityObj.transform.localScale = Vector3.Lerp(new Vector3(0.5f, 0.5f, 0.5f) , new Vector3(1, 1, 1), m_Timer);
	
		// Stops the animation, snaps to the exact layout and persists the new state.
		if(m_Timer >= 1) {
			m_OnRightFlick = false;
			SetLevelInfinityPositionAndScale();
			ApplicationController.levelInfinity = Const.LevelInfinity.SELECT;
			SaveLevelInfinity();
		}
	}

	private void SaveLevelInfinity() {

		PlayerPrefs.SetInt(Const.PlayerPrefsKey.LevelInfinity, ApplicationController.levelInfinity);
		PlayerPrefs.Save();
	}

	private void LeftFlickProc() {

		m_Timer += Time.deltaTime * 3;
		m_LevelSelectObj.transform.localPosition = Vector3.Lerp(new Vector3(-240, 220, 0) , new Vector3(0, 220, 0), m_Timer);
		m_LevelSelectObj.transform.localScale = Vector3.Lerp(new Vector3(0.5f, 0.5f, 0.5f) , new Vector3(1, 1, 1), m_Timer);
		m_LevelInfinityObj.transform.localPosition = Vector3.Lerp(new Vector3(0, 220, 0) , new Vector3(240, 220, 0), m_Timer);
		m_LevelInfinityObj.transform.localScale = Vector3.Lerp(new Vector3(1, 1, 1) , new Vector3(0.5f, 0.5f, 0.5f), m_Timer);
	
		if(m_Timer >= 1) {
			m_OnLeftFlick = false;
			SetLevelSelectPositionAndScale();
			ApplicationController.levelInfinity = Const.LevelInfinity.OPEN;
			SaveLevelInfinity();
		}
	}

	public void OnSelectLevelButton() {

		// The board cannot open before the first-play tip is done, or while the infinite panel has
		// focus.
		if (ApplicationController.helpTips[Const.HelpTips.FIRST_PLAY] == Const.HelpTips.UNDONE) {return;}
		if(ApplicationController.levelInfinity == Const.LevelInfinity.SELECT) {return;}
		GameObject.FindWithTag("TitleController").SendMessage("DispSelectLevelBoard");
	}

	public void SetLevelPanelCollider(bool _active) {

		// All three panel colliders are switched together.
		m_SelectStageLevelCollider.enabled = _active;
		m_RightPanelCollider.enabled = _active;
		m_LeftPanelCollider.enabled = _active;
	}

	public void ChangeLevel() {

		// Refreshes the level text and awards without touching the panel layout.
		m_LevelSelectLevelText.text = ApplicationController.stageLevel.ToString();
		m_LevelSelectAwardsObj.SendMessage("SetAwards", ApplicationController.stageLevel);
	}

	private void SetInfiniteText() {

		// Both text objects are hidden first so that exactly one ends up visible. The three listed
		// languages use the localized Text object, and every other language uses the default
		// object.
		m_InfiniteTextObj.SetActive(false);
		m_InfiniteTextLocalObj.SetActive(false);

		if(ApplicationController.language == Const.Language.CHINESE_SIMPLIFIED) {
			m_InfiniteTextLocalObj.SetActive(true);
			m_InfiniteLocalText.text = "无限地级别";
		}else if(ApplicationController.language == Const.Language.CHINESE_TRADITIONAL) {
			m_InfiniteTextLocalObj.SetActive(true);
			m_InfiniteLocalText.text = "無限地級別";
		}else if(ApplicationController.language ==  Const.Language.KOREAN) {
			m_InfiniteTextLocalObj.SetActive(true);
			m_InfiniteLocalText.text = "레벨 무한대";
		}else {
			m_InfiniteTextObj.SetActive(true);
		}
	}
}
