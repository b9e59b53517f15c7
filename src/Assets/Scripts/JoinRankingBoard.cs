/*
 * A NoticeBoard variant that shows the selected hero's portrait and a localized ranking label.
 * Closing it restarts the result board's ad countdown, while its ranking button hands off to the
 * result board's ranking board. Both exits message the object tagged ResultBoard and destroy this
 * board.
 */
using UnityEngine;
using UnityEngine.UI; 

public class JoinRankingBoard : NoticeBoard {
	public RawImage		 	m_PlayerRawImage;
	public GameObject		m_RankingTextObj;
	public GameObject		m_RankingTextLocalObj;
	public Text				m_RankingLocalText;

	/// <summary>
	/// Called from NoticeBoard.Awake before the pop-in animation starts, so the portrait and label
	/// are already set when the board appears.
	/// </summary>
	protected override void StartInitProc() {
		GetCharacterInfo getCharacterInfo = new GetCharacterInfo();
		string imageName = getCharacterInfo.CharacterTexture(ApplicationController.selectPlayerNo);
		m_PlayerRawImage.texture = Resources.Load(imageName) as Texture;
		LocalizeProc();
	}
	
	protected override void CloseScaleDownComplete() {
		GameObject.FindWithTag("ResultBoard").SendMessage("AdsStartCountDown");
		Destroy(gameObject);
	}

	/// <summary>
	/// Skips the close animation, destroying the board right after asking the result board to show
	/// its ranking board.
	/// </summary>
	public void OnRankingButton() {
		GameObject.FindWithTag("ResultBoard").SendMessage("DispRankingBoard");
		Destroy(gameObject);
	}

	/// <summary>
	/// Simplified Chinese, traditional Chinese and Korean use the local Text with strings set here;
	/// every other language shows the default label.
	/// </summary>
	private void LocalizeProc() {
		m_RankingTextObj.SetActive(false);
		m_RankingTextLocalObj.SetActive(false);
		if (ApplicationController.language == Const.Language.CHINESE_SIMPLIFIED) {
			m_RankingTextLocalObj.SetActive(true);
			m_RankingLocalText.text = "得分排名";
		} else if (ApplicationController.language == Const.Language.CHINESE_TRADITIONAL) {
			m_RankingTextLocalObj.SetActive(true);
			m_RankingLocalText.text = "得分排名";
		} else if (ApplicationController.language == Const.Language.KOREAN) {
			m_RankingTextLocalObj.SetActive(true);
			m_RankingLocalText.text = "득점 랭킹";
		} else {
			m_RankingTextObj.SetActive(true);
		}
	}
}
