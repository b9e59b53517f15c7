/*
 * Plain in-memory row for ranking data. It has the same fields as Ranking except rankingType, plus
 * a rank. The five-argument constructor leaves rank at 0, the int default, and the six-argument
 * constructor sets it.
 */
using UnityEngine;

public class RankingTable
{
	/********************/
	/*  ランキング要素   /
	/********************/
	public string userkey;
	public int charaNo;
	public int score;
	public string username;
	public int round;
	public int rank;

	/********************************************/
	/* コンストラクタ
	/********************************************/
	public RankingTable(string _userkey, int _charaNo, int _score, string _username, int _round){

		// Stores the values exactly as given, with no checks for a null name or key.
		userkey = _userkey;
		charaNo = _charaNo;
		score = _score;
		username = _username;
		round = _round;
	}

	/********************************************/
	/* コンストラクタ
	/********************************************/
	public RankingTable(string _userkey, int _charaNo, int _score, string _username, int _round, int _rank){
		
		userkey = _userkey;
		charaNo = _charaNo;
		score = _score;
		username = _username;
		round = _round;
		rank = _rank;
	}
}
