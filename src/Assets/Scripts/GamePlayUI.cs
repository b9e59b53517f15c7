/*
 * Holds Inspector references to the score, shield and round objects, and does nothing when
 * enabled.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class GamePlayUI : MonoBehaviour {

	//============================//
	//----- unity:プレハブ参照 -----//
	//============================//
	public GameObject m_ScoreObj;						// スコア
	public GameObject m_ShieldObj;
	public GameObject m_RoundObj;						// ステージ

	//============================//
	//----- unity:イベント関数 -----//
	//============================//
	// Use this for initialization
	void OnEnable () {
	}
}
