/*
 * Notice board for starting bingo: it localizes its play-button label, opens the bingo board
 * through the TitleController-tagged object, and can remove itself once no bingo bullets remain.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayBingoBoard : NoticeBoard {

	public GameObject m_PlayButtonTextObj;
	public GameObject m_PlayButtonTextLocalObj;

	/// <summary>
	/// Both label objects are hidden first; Chinese and Korean reuse one object with its Text set
	/// per language, and other languages show the default label.
	/// </summary>
	protected override void StartInitProc () {
		m_PlayButtonTextObj.SetActive (false);
		m_PlayButtonTextLocalObj.SetActive (false);

		if (ApplicationController.language == Const.Language.CHINESE_SIMPLIFIED) {
			m_PlayButtonTextLocalObj.SetActive (true);
			Text playButtonText = m_PlayButtonTextLocalObj.GetComponent<Text> ();
			playButtonText.text = "游戏";
		} else if (ApplicationController.language == Const.Language.CHINESE_TRADITIONAL) {
			m_PlayButtonTextLocalObj.SetActive (true);
			Text playButtonText = m_PlayButtonTextLocalObj.GetComponent<Text> ();
			playButtonText.text = "遊戲";
		} else if (ApplicationController.language == Const.Language.KOREAN) {
			m_PlayButtonTextLocalObj.SetActive (true);
			Text playButtonText = m_PlayButtonTextLocalObj.GetComponent<Text> ();
			playButtonText.text = "게임하다";
		} else {
			m_PlayButtonTextObj.SetActive (true);
		}
	}

	public void OnPlayBingo () {//プレイボタン押下、ビンゴボード(ボード２)へ遷移
		//ビンゴボードを開くメソッド呼び出し
		GameObject.FindWithTag ("TitleController").SendMessage ("DispBingoBoard");
	}

	public void CloseBingoBoard () {
		// While bullets remain this call does nothing; otherwise an object tagged ResultBoard must
		// exist before this board destroys itself.
		if (ApplicationController.bingoBullet == 0) {
			//結果ボードの報酬取得ルーチンを呼ぼう。
			GameObject.FindWithTag ("ResultBoard").SendMessage ("CheckReservNotice");
			Destroy (this.gameObject);
		}
	}
}
