/*
 * Runs the ranking flow as a set of sliding boards: privacy policy, name entry or change, score
 * ranking and more info. Each board starts parked at local x=800 and is told to show itself by a
 * message such as DispBoard. Handlers like JoinRanking, EntryName and ChangeName store a follow-up
 * action in m_CloseMoveAfterAction and then start a two-step close tween. When the tween ends,
 * CloseMoveComplete runs that action. m_SelectBoard records which board the close button acts on.
 */
using UnityEngine;

public class RankingBoard : MonoBehaviour {
	
	public GameObject m_PrivacyPolicyBoardObj;
	public GameObject m_MoreInfoBoardObj;
	public GameObject m_EntryNameBoardObj;
	public GameObject m_ScoreRankingBoardObj;
	public GameObject m_CloseButtonObj;

	private GameObject m_CloseMoveBoardObj;
	/// <summary>
	/// OnCloseButton switches on this value, and any value other than the four named cases closes
	/// the score ranking board.
	/// </summary>
	private int m_SelectBoard;
	private const int PRIVACY_POLICY_BOARD = 0;
	private const int ENTRY_NAME_BOARD = 1;
	private const int SCORE_RANKING_BOARD = 2;
	private const int ENTRY_CHANGE_NAME_BOARD = 3;
	private const int MORE_INFO_BOARD = 4;

	/// <summary>
	/// This must be assigned before CloseMoveStart, because CloseMoveComplete reads it once the
	/// tween ends; ACT_DELETE_BOARD is handled by the default branch there.
	/// </summary>
	private int m_CloseMoveAfterAction;
	private const int ACT_DELETE_BOARD = 0;
	private const int ACT_OPEN_ENTRYNAME = 1;
	private const int ACT_GET_RANKING = 2;
	private const int ACT_OPEN_CHANGE_NAME = 3;
	private const int ACT_OPEN_SCORE_RANKING = 4;
	private const int ACT_OPEN_MORE_INFO = 5;
	private const int ACT_OPEN_PRIVACY_POLICY = 6;

	void OnEnable () {	//ボード初期設定
		// All boards start off to the side at x=800, and the close button stays hidden until
		// MoveBoardComplete turns it on.
		m_PrivacyPolicyBoardObj.transform.localPosition = new Vector3(800f, 0f, 0f);
		m_MoreInfoBoardObj.transform.localPosition = new Vector3(800f, 0f, 0f);
		m_EntryNameBoardObj.transform.localPosition = new Vector3(800f, 0f, 0f);
		m_ScoreRankingBoardObj.transform.localPosition = new Vector3(800f, 0f, 0f);
		m_CloseButtonObj.SetActive (false);
	}
	
	public void DispRankingBoard(bool _firstDisp){	//ランキングボード開始
		if(_firstDisp){
			// On first display, an UNDONE first-ranking flag shows the privacy policy; otherwise a
			// user name that is null or a single space counts as not yet registered.
			if(ApplicationController.helpTips[(int)Const.HelpTips.FIRST_RANKING] == (int)Const.HelpTips.UNDONE){
				DispPrivacyPolicyBoard ();
			}else if(ApplicationController.userName == " " || ApplicationController.userName == null){
				m_SelectBoard = ENTRY_NAME_BOARD;
				DispEntryNameBoard ();
			}else{
				// With a name already set, the ResultBoard object is asked to fetch the ranking.
				GameObject.FindWithTag ("ResultBoard").SendMessage("GetRankingProc");
			}
		}else{
			DispScoreRankingBoard ();
		}
	}

	void DispPrivacyPolicyBoard () {	//プライバシーポリシー開始
		m_CloseButtonObj.SetActive (false);
		m_SelectBoard = PRIVACY_POLICY_BOARD;
		m_PrivacyPolicyBoardObj.SendMessage ("DispBoard");
	}

	void DispEntryNameBoard () {	//ネーム登録開始
		m_CloseButtonObj.SetActive (false);
		// One board serves both entry and change, so m_SelectBoard must be set before this call to
		// pick which message is sent.
		if(m_SelectBoard == ENTRY_NAME_BOARD){
			m_EntryNameBoardObj.SendMessage ("DispBoard");
		}else{
			m_EntryNameBoardObj.SendMessage("DispChangeNameBoard");
		}
	}

	void DispScoreRankingBoard () {	//ランキング開始
		m_CloseButtonObj.SetActive (false);
		m_SelectBoard = SCORE_RANKING_BOARD;
		m_ScoreRankingBoardObj.SendMessage ("DispBoard");		
	}

	void DispMoreInfoBoard () {	//ゲーム説明開始
		m_CloseButtonObj.SetActive (false);
		m_MoreInfoBoardObj.SendMessage("DispBoard");
	}


	void JoinRanking () {	//プライバシーポリシー→エントリー
		// Storing DONE and saving it makes later first displays skip the privacy policy.
		ApplicationController.helpTips[(int)Const.HelpTips.FIRST_RANKING] = (int)Const.HelpTips.DONE;
		SavePlayerPrefs savePlayerPrefsObj = new SavePlayerPrefs();
		savePlayerPrefsObj.HelpTips();	//初めてチェック終了セーブ

		// A new user key is made and written under the UserKey pref; PlayerPrefs.Save writes it to
		// storage at once.
		MakeUserKey makeUserKeyObj = new MakeUserKey ();
		ApplicationController.userKey = makeUserKeyObj.Make ();
		PlayerPrefs.SetString (Const.PlayerPrefsKey.UserKey, ApplicationController.userKey);//ユーザーキー作成＆セーブ
		PlayerPrefs.Save ();

		m_CloseMoveAfterAction = ACT_OPEN_ENTRYNAME;
		CloseMoveStart (m_PrivacyPolicyBoardObj);
	}

	void MoreInfo(){ //プライバシーポリシー→ゲーム説明
		m_CloseMoveAfterAction = ACT_OPEN_MORE_INFO;
		CloseMoveStart(m_PrivacyPolicyBoardObj);
	}

	void EntryName () {	//エントリーネーム決定
		m_CloseMoveAfterAction = ACT_GET_RANKING;
		CloseMoveStart (m_EntryNameBoardObj);
	}

	void EntryNameOnChange () {	//ネーム変更決定
		m_CloseMoveAfterAction = ACT_OPEN_SCORE_RANKING;
		CloseMoveStart (m_EntryNameBoardObj);
	}

	void ChangeName () {	//ネーム変更開始
		m_CloseMoveAfterAction = ACT_OPEN_CHANGE_NAME;
		CloseMoveStart (m_ScoreRankingBoardObj);
	}

	void MoveBoardComplete () {	//位置補正のボード表示完了
		m_CloseButtonObj.SetActive (true);
	}

	public void OnCloseButton(){	//戻るボタン
		// Privacy policy and name entry close the whole flow, name change goes back to the score
		// ranking, and more info goes back to the privacy policy.
		switch (m_SelectBoard) {
		case PRIVACY_POLICY_BOARD:	//プライバシーポリシー
			m_CloseMoveAfterAction = ACT_DELETE_BOARD;
			CloseMoveStart (m_PrivacyPolicyBoardObj);
			break;

		case ENTRY_NAME_BOARD:	//ネーム登録
			m_CloseMoveAfterAction = ACT_DELETE_BOARD;
			CloseMoveStart (m_EntryNameBoardObj);
			break;

		case ENTRY_CHANGE_NAME_BOARD:	//ネーム変更（ネーム入力）
			m_CloseMoveAfterAction = ACT_OPEN_SCORE_RANKING;
			CloseMoveStart (m_EntryNameBoardObj);
			break;

		case MORE_INFO_BOARD:	//ゲーム説明
			m_CloseMoveAfterAction = ACT_OPEN_PRIVACY_POLICY;
			CloseMoveStart(m_MoreInfoBoardObj);
			break;

		default:
			m_CloseMoveAfterAction = ACT_DELETE_BOARD;
			CloseMoveStart (m_ScoreRankingBoardObj);
			break;
		}
	}

	void CloseMoveStart(GameObject _obj){	//戻りスタート
		// The board is kept in a field because the second tween step takes no parameter and needs
		// to know which board to move.
		m_CloseButtonObj.SetActive (false);
		m_CloseMoveBoardObj = _obj;
		// iTween calls CloseMoveStartComplete on this object after a 0.1 s nudge to local x=-20.
		iTween.MoveTo (m_CloseMoveBoardObj, iTween.Hash ("position", new Vector3 (-20f, 0f, 0f),
						"time", 0.1f, "easeType", iTween.EaseType.linear, "isLocal", true,
						"oncomplete", "CloseMoveStartComplete", "oncompletetarget", gameObject));
	}

	void CloseMoveStartComplete(){	//戻りスタート後半
		// Slides the board back to x=800 over 0.2 s, then calls CloseMoveComplete.
		iTween.MoveTo (m_CloseMoveBoardObj, iTween.Hash ("position", new Vector3 (800f, 0f, 0f),
						"time", 0.2f, "easeType", iTween.EaseType.linear, "isLocal", true,
						"oncomplete", "CloseMoveComplete", "oncompletetarget", gameObject));	
	}

	void CloseMoveComplete () {
		// Example: closing the change-name board stores ACT_OPEN_SCORE_RANKING. After 0.3 s,
		// SCORE_RANKING_BOARD is selected and the ranking board gets DispBoardFromChangeName.
		switch (m_CloseMoveAfterAction) {
		case ACT_OPEN_ENTRYNAME:	//ネーム登録開始
			m_SelectBoard = ENTRY_NAME_BOARD;
			DispEntryNameBoard ();
			break;

		case ACT_GET_RANKING:	//ランキングボード開始
			m_CloseButtonObj.SetActive (false);
			GameObject.FindWithTag ("ResultBoard").SendMessage("GetRankingProc");
			break;

		case ACT_OPEN_CHANGE_NAME:	//ネーム変更開始
			m_SelectBoard = ENTRY_CHANGE_NAME_BOARD;
			DispEntryNameBoard ();
			break;

		case ACT_OPEN_SCORE_RANKING:	//ランキングボード開始（内部処理）
			m_CloseButtonObj.SetActive (false);
			m_SelectBoard = SCORE_RANKING_BOARD;
			m_ScoreRankingBoardObj.SendMessage ("DispBoardFromChangeName");
			break;

		case ACT_OPEN_MORE_INFO:	//ゲーム説明開始
			m_SelectBoard = MORE_INFO_BOARD;
			DispMoreInfoBoard();
			break;
			
		case ACT_OPEN_PRIVACY_POLICY://プライバシーポリシー開始
			// DispPrivacyPolicyBoard sets m_SelectBoard back to PRIVACY_POLICY_BOARD itself.
			DispPrivacyPolicyBoard();
		break;

		default:
			// This branch covers ACT_DELETE_BOARD: the result board starts its ad countdown, and
			// then this board object is destroyed.
			GameObject.FindWithTag ("ResultBoard").SendMessage("AdsStartCountDown");
			Destroy (gameObject);
			break;
		}
	}
}
