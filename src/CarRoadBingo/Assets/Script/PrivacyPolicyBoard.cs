/*
 * Board that gives a small horizontal bounce and forwards its button presses to its parent.
 * DispBoard moves it to local x -20 in 0.2 s, StartMoveComplete returns it to the origin in 0.1 s,
 * and StartMoveBackComplete then tells the parent MoveBoardComplete.
 */
using UnityEngine;

public class PrivacyPolicyBoard : MonoBehaviour {

	private GameObject m_ParentObj;

	/// <summary>
	/// The parent is cached once, and every message here goes to it.
	/// </summary>
	private void Awake () {
		m_ParentObj = transform.parent.gameObject;
	}

	private void DispBoard () {
		iTween.MoveTo (gameObject, 
			iTween.Hash ("position",new Vector3 (-20f, 0, 0), 		// X軸に-20の位置に移動
			"time", 0.2f, 										// 0.2秒のモーション
			"easeType", iTween.EaseType.linear, 				// モーションする際の動きのタイプ
			"isLocal", true,									// ローカル座標
			"oncomplete", "StartMoveComplete",					// 移動完了した時に("StartMoveComplete")を呼ぶ
			"oncompletetarget", transform.gameObject ) );

	}

	private void StartMoveComplete () {
		iTween.MoveTo (gameObject, 
			iTween.Hash ("position",new Vector3 (0, 0, 0),
			"time", 0.1f, 										// 0.1秒のモーション
			"easeType", iTween.EaseType.linear, 				// モーションする際の動きのタイプ
			"isLocal", true,									// ローカル座標
			"oncomplete", "StartMoveBackComplete",				// 移動完了した時に("StartMoveBackComplete")を呼ぶ
			"oncompletetarget", transform.gameObject ) );
	}

	private void StartMoveBackComplete () {
		m_ParentObj.SendMessage ("MoveBoardComplete");
	}

	public void OnMoreInfoButton () {
		m_ParentObj.SendMessage ("MoreInfo");
	}

	public void OnJoinButton () {
		m_ParentObj.SendMessage ("JoinRanking");
	}

}
