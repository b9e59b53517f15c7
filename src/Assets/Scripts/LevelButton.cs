/*
 * One stage-selection button. It locks or unlocks itself against the highest cleared stage and
 * colors its awards through the LevelSelectAwards on the same object. On press it saves the chosen
 * stage and closes the selection board.
 */
using UnityEngine;
using TMPro; 
using UnityEngine.UI;

public class LevelButton : MonoBehaviour {
	public TextMeshProUGUI m_LevelText;
	public GameObject	   m_LevelTextObj;
	public GameObject	   m_LockImageObj;
	public GameObject 	   m_AwardsObj;
	public Image		   m_ShieldImage;
	private int			   m_LevelNo;
	private bool		   m_OnLock;

	/// <summary>
	/// Unlocks stages up to one past clearStageLevel; for example, clearStageLevel 3 unlocks 1 to 4
	/// and locks 5 onward. Locked buttons turn grey and show the lock icon. Awards are still
	/// colored but hidden. A LevelSelectAwards component must be present.
	/// </summary>
	public void SetLevelNo (int _level) {
		m_LevelNo = _level;

		int maxClearStage = ApplicationController.clearStageLevel + 1;
		if (maxClearStage < m_LevelNo) {
			m_OnLock = true;
			m_LevelTextObj.SetActive(false);
			m_LockImageObj.SetActive(true);
			m_AwardsObj.SetActive(false);
			m_ShieldImage.color = new Color32(94, 94, 94, 255);
		} else {
			m_OnLock = false;
			m_LevelTextObj.SetActive(true);
			m_LockImageObj.SetActive(false);
			m_AwardsObj.SetActive(true);
			m_ShieldImage.color = new Color32(27, 61, 244, 255);
			m_LevelText.text = m_LevelNo.ToString();
		}
		gameObject.GetComponent<LevelSelectAwards>().SetAwards(m_LevelNo);
	}

	/// <summary>
	/// A locked press does nothing. Only a changed stage is persisted and announced to
	/// SelectStageLevelController, while the close message to TitleController is sent either way.
	/// </summary>
	public void OnLevelButton() {
		if (m_OnLock) {
			return;
		}
		if (ApplicationController.stageLevel != m_LevelNo) {
			ApplicationController.stageLevel = m_LevelNo;
			PlayerPrefs.SetInt(Const.PlayerPrefsKey.StageLevel, ApplicationController.stageLevel);
			PlayerPrefs.Save();
			GameObject.FindWithTag("SelectStageLevelController").SendMessage("ChangeLevel");
		}
		GameObject.FindWithTag("TitleController").SendMessage("CloseSelectLevelBoard");
	}
}
