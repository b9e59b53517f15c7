/*
 * Talks to a DynamoDB ranking table through the object-persistence context, which is created once
 * and then reused. Each request starts an async task and a coroutine polls it once per frame. On
 * success, a callback updates the statics myScoreRank, rankingList and ApplicationController's top
 * score and hero. Then a success or failure message name is sent with SendMessage to the object
 * tagged "ResultBoard". Every scan is limited to the Infinity ranking type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using Amazon.DynamoDBv2;
using Amazon.DynamoDBv2.DataModel;
using Amazon.DynamoDBv2.DocumentModel;
using Amazon.Runtime;

/// <summary>
/// ■ランキングサーバー(DynamoDB)との通信
/// 結果はタグ"ResultBoard"へSendMessageで返す
/// </summary>
public class AWSController : MonoBehaviour {

	// ランキングサーバーのURL (インスペクター / host: --ranking-url)
	public string serviceURL = "http://127.0.0.1:8000";

	public static int myScoreRank;	// 自分の順位
	public static List<RankingTable> rankingList = new List<RankingTable>();	// 上位ランカー(1位から)

	/// <summary>
	/// Sorts the rows by score from highest to lowest, and puts the current user first among equal
	/// scores. Then it keeps at most five rows, and tied rows share a rank. Example: scores 900,
	/// 800, 800 and 700 get ranks 1, 2, 2 and 4.
	/// </summary>
	private const int TOP_RANKERS = 5;	// ランキングボードの表示数
	private const string RANKING_TYPE = "Infinity";	// 無限編
	private IDynamoDBContext m_Context;

	IDynamoDBContext Context () {	//接続(初回のみ作成)
		if (m_Context == null) {
			AmazonDynamoDBConfig config = new AmazonDynamoDBConfig ();
			config.ServiceURL = serviceURL;
			config.AuthenticationRegion = "us-east-1";	// 署名用のみ (RegionEndpointは使わない)
			AmazonDynamoDBClient client = new AmazonDynamoDBClient (new BasicAWSCredentials ("heroordead", "heroordead"), config);
			// The builder's factory returns the one client made here, so every call through this
			// context uses it.
			m_Context = new DynamoDBContextBuilder ().WithDynamoDBClient (() => client).Build ();
		}
		return m_Context;
	}

	void SaveRanking (Ranking _ranking) {	//ベストスコア登録
		Task task = Context ().SaveAsync (_ranking);
		StartCoroutine (WaitTask (task, "SaveRankingSuccessful", "SaveRankingFailed", null));
	}

	/// <summary>
	/// Example: stored scores 900, 800 and 800 with a best score of 800. One score is strictly
	/// greater, so the rank is 2.
	/// </summary>
	void GetRanking (int _bestScore) {	//自分の順位 = 自分より上のスコア数 + 1
		Task<List<Ranking>> task = Scan (new ScanCondition ("score", ScanOperator.GreaterThan, _bestScore));
		StartCoroutine (WaitTask (task, "GetRankingSuccessful", "GetRankingFailed", () => {
			myScoreRank = task.Result.Count + 1;
		}));
	}

	void GetScoreTopRankers () {	//上位ランカー取得
		Task<List<Ranking>> task = Scan ();
		// A failure here sends the same failure message as GetRanking.
		StartCoroutine (WaitTask (task, "GetScoreTopRankersSuccessful", "GetRankingFailed", () => {
			SetRankingList (task.Result);
		}));
	}

	Task<List<Ranking>> Scan (params ScanCondition[] _conditions) {	//無限編のランキングを検索
		List<ScanCondition> conditions = new List<ScanCondition> (_conditions);
		conditions.Add (new ScanCondition ("rankingType", ScanOperator.Equal, RANKING_TYPE));
		// GetRemainingAsync reads every matching page before the task completes.
		return Context ().ScanAsync<Ranking> (conditions).GetRemainingAsync ();
	}

	void SetRankingList (List<Ranking> _rankings) {	//スコア順に並べて順位をつける
		// 同点は自分を先に (ランキングボードが自分の行を二重に出さないように)
		_rankings.Sort ((a, b) => a.score != b.score ? b.score.CompareTo (a.score)
			: (b.userkey == ApplicationController.userKey).CompareTo (a.userkey == ApplicationController.userKey));

		rankingList = new List<RankingTable> ();
		for (int i = 0; i < _rankings.Count && i < TOP_RANKERS; i++) {
			Ranking r = _rankings[i];
			int rank = (i > 0 && r.score == rankingList[i - 1].score) ? rankingList[i - 1].rank : i + 1;
			rankingList.Add (new RankingTable (r.userkey, r.charaNo, r.score, r.username, r.round, rank));
		}
		if (rankingList.Count > 0) {	//トップスコア (無限編リザルト用)
			ApplicationController.topScore = rankingList[0].score;
			ApplicationController.topHero = rankingList[0].charaNo;
		}
	}

	IEnumerator WaitTask (Task _task, string _successful, string _failed, Action _onSuccess) {	//通信終了までフレームで待つ
		while (!_task.IsCompleted) {
			yield return null;
		}
		string message = _successful;
		// The callback runs before the message, so the result board already sees the updated
		// statics. A faulted or canceled task is only logged. If no ResultBoard object exists, no
		// message is sent.
		if (_task.IsCompletedSuccessfully) {
			if (_onSuccess != null) {
				_onSuccess ();
			}
		} else {
			Debug.Log ("AWSController: " + _failed + " " + (_task.Exception != null ? _task.Exception.GetBaseException ().Message : "canceled"));
			message = _failed;
		}
		GameObject resultBoardObj = GameObject.FindWithTag ("ResultBoard");
		if (resultBoardObj != null) {
			resultBoardObj.SendMessage (message);
		}
	}
}
