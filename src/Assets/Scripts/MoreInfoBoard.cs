/*
 * An info panel that slides in with an overshoot and tells its parent when it is in place; its
 * mail button hands a mailto link to the platform.
 */
using UnityEngine;

public class MoreInfoBoard : MonoBehaviour {
	private GameObject	m_ParentObj;
	
	void Awake() {
		m_ParentObj = gameObject.transform.parent.gameObject;

	}

	/// <summary>
	/// Private and not called here, so it is reached by message: it moves to x = -20 in 0.2 s and
	/// back to x = 0 in 0.1 s, then sends MoveBoardComplete to the parent.
	/// </summary>
	private void DispBoard() {
		iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(-20.0f, 0.0f, 0.0f),
			"time", 0.2f,
			"easeType", iTween.EaseType.easeOutSine,
			"isLocal", true,
			"oncomplete", "StartMoveComplete",
			"oncompletetarget", gameObject));
	}
	
	private void StartMoveComplete() {
		iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(0.0f, 0.0f, 0.0f),
			"time", 0.1f,
			"easeType", iTween.EaseType.easeOutSine,
			"isLocal", true,
			"oncomplete", "StartMoveBackComplete",
			"oncompletetarget", gameObject));
	}
	
	private void StartMoveBackComplete() {
		m_ParentObj.SendMessage("MoveBoardComplete");
	}

	/// <summary>
	/// Application.OpenURL passes the mailto link to whatever mail handler the platform provides.
	/// </summary>
	public void OnMailButton() {
		Application.OpenURL("mailto:support@gamemaker.example");
	}
}
