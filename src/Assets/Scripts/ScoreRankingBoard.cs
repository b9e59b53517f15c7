/*
 * Builds a ranking list of at most five rows from AWSController.rankingList, inserts the local
 * player's best score where it belongs, and slides the board in with iTween. DispBoard fills the
 * list and then animates. DispBoardFromChangeName only renames the player row that is already
 * built and then animates, so it relies on an earlier DispBoard. Row building shares m_Rank,
 * m_BeforeScore, m_DispCount and m_OnMyRank, which SetScoreRanking resets before each pass. The
 * two-step move ends by sending MoveBoardComplete to the parent object cached in Awake.
 */
using UnityEngine;
using PathologicalGames;

public class ScoreRankingBoard : MonoBehaviour {

	public GameObject m_RankObjPrefab;
	private GameObject m_ParentObj;
	private GameObject m_PlayerRankObj;
	/// <summary>
	/// Y of the slot above the first row. Each new row is placed 130 lower, so the first row sits
	/// at 360 and the fifth at -160.
	/// </summary>
	private float m_RankObjPosY = 490f;
	/// <summary>
	/// Displayed rank. Rows with equal scores share it, because it only grows when a score differs
	/// from m_BeforeScore.
	/// </summary>
	private int m_Rank = 0;
	private int m_BeforeScore = 0;
	/// <summary>
	/// Set once the player's row is shown. After that, every list entry is shown as another player.
	/// </summary>
	private bool m_OnMyRank = false;
	private int m_DispCount = 0;

	void Awake() {
		m_ParentObj = transform.parent.gameObject;
	}

	void DispBoard() {
		SetScoreRanking();
		StartMove();
	}

	void DispBoardFromChangeName() {
		if (m_PlayerRankObj != null) {
			m_PlayerRankObj.SendMessage("ChangeRankName");
		}
		StartMove();
	}

	void SetScoreRanking() {
		m_Rank = 0;
		m_BeforeScore = 0;
		m_DispCount = 0;
		m_OnMyRank = false;

		// At most five rows are shown, counted by m_DispCount. Until the player's row is placed, a
		// list entry scoring at or below the player's best is preceded by the player's row.
		// Example: scores 900, 700, 500 with best 800 give 900 rank 1, player rank 2, 700 rank 3
		// and 500 rank 4.
		for (int i = 0; i < AWSController.rankingList.Count; i++) {
			if (m_DispCount >= 5) {
				break;
			}
			if (m_OnMyRank) {
				//上位表示の場合
				DispOtherPlayerRanking(AWSController.rankingList[i]);
			} else {
				// If the first four entries all beat the player's best, the fifth row is the
				// player, ranked by AWSController.myScoreRank, and the list stops there.
				if (i == 4) {
					//ランキング5位の場合
					DispPlayerRanking(AWSController.myScoreRank);
					break;
				} else {
					//ランキング1位〜4位の場合
					if (AWSController.rankingList[i].score <= ApplicationController.bestScore) {
						if (m_BeforeScore != ApplicationController.bestScore) {
							m_Rank++;
						}
						m_BeforeScore = ApplicationController.bestScore;
						DispPlayerRanking(m_Rank);
						// The list entry is skipped when it is the player's own record, so the
						// player is not shown twice.
						if (AWSController.rankingList[i].userkey != ApplicationController.userKey) {
							DispOtherPlayerRanking(AWSController.rankingList[i]);
						}
					} else {
						DispOtherPlayerRanking(AWSController.rankingList[i]);
					}
				}
			}
		}
	}

	void DispPlayerRanking(int _rank) {
		m_OnMyRank = true;
		// The player row is built from the locally stored best values, not from the list entry,
		// and uses the given rank.
		RankingTable _rankingTable = new RankingTable(ApplicationController.userKey,
													  ApplicationController.bestHero,
													  ApplicationController.bestScore,
													  ApplicationController.userName,
			                                          ApplicationController.bestRound,
													  _rank);
		DispRank(_rankingTable);
	}

	void DispOtherPlayerRanking(RankingTable _rankingTable) {
		// Ties keep the previous rank. Scores 700, 700, 500 get ranks r, r and r+1.
		if (m_BeforeScore!= _rankingTable.score) {
			m_Rank++;
		}
		m_BeforeScore = _rankingTable.score;
		RankingTable _rankingTable1 = new RankingTable(_rankingTable.userkey,
													   _rankingTable.charaNo,
													   _rankingTable.score,
													   _rankingTable.username,
			                                           _rankingTable.round,
													   m_Rank);
		DispRankOtherPlayer(_rankingTable1);
	}

	/// <summary>
	/// Unlike DispRankOtherPlayer, this keeps the created row in m_PlayerRankObj, so
	/// DispBoardFromChangeName can later send it ChangeRankName.
	/// </summary>
	void DispRank(RankingTable _rankingTable) {
		m_DispCount++;
		//受け取ったランキングテーブル(オブジェクト)をSCオブジェクト内に表示
		m_RankObjPosY -= 130f;
		m_PlayerRankObj = Instantiate(m_RankObjPrefab);	// instantiate original gameobject
		m_PlayerRankObj.transform.SetParent(gameObject.transform, false);
		m_PlayerRankObj.transform.localPosition = new Vector3(0, m_RankObjPosY, 0);
		//Rankオブジェクトに対して、受け取ったランキングテーブル(オブジェクト)を表示する命令を送る
		m_PlayerRankObj.SendMessage("SetRankScore", _rankingTable);
	}

	void DispRankOtherPlayer(RankingTable _rankingTable) {
		m_DispCount++;
		//受け取ったランキングテーブル(オブジェクト)をSCオブジェクト内に表示
		m_RankObjPosY -= 130f;
		GameObject _obj = Instantiate(m_RankObjPrefab);	// instantiate original gameobject
		_obj.transform.SetParent(gameObject.transform, false);
		_obj.transform.localPosition = new Vector3(0, m_RankObjPosY, 0);
		//Rankオブジェクトに対して、受け取ったランキングテーブル(オブジェクト)を表示する命令を送る
		_obj.SendMessage("SetRankScore", _rankingTable);
	}

	void StartMove() {
		// Overshoots to x -20 in 0.2 s. StartMoveComplete then settles the board at 0 in 0.1 s.
		iTween.MoveTo(this.gameObject,iTween.Hash("position", new Vector3(-20f, 0, 0),"time", 0.2f,"easeType", iTween.EaseType.easeOutBack,"isLocal",true,
		                                          "oncomplete","StartMoveComplete","oncompletetarget",this.gameObject));
	}
	
	void StartMoveComplete() {
		iTween.MoveTo(this.gameObject,iTween.Hash("position", new Vector3(0, 0, 0),"time", 0.1f,"easeType", iTween.EaseType.easeOutBack,"isLocal",true,
		                                          "oncomplete","StartMoveBackComplete","oncompletetarget",this.gameObject));
	}
	
	void StartMoveBackComplete() {
		m_ParentObj.SendMessage("MoveBoardComplete");
	}

	public void OnShareButton() {
		// Asks the object tagged ResultBoard to open the share board in ranking mode. FindWithTag
		// returns null if no such object is active.
		GameObject.FindWithTag("ResultBoard").SendMessage("DispShareBoard", Const.ShareType.RANKING);
	}

	public void OnChangeNameBoard() {
		m_ParentObj.SendMessage("ChangeName");
	}
}
