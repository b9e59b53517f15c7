/*
 * Base for pop-up notices. Awake shrinks the board to 0.3 scale, runs the StartInitProc hook, then
 * scales it up to 1.1 and back to 1.0 before showing the close button. Closing hides the button,
 * runs the CloseButtonProc hook, and scales the board to 1.1 and then 0.3. It then calls
 * CloseScaleDownComplete, which by default asks the ResultBoard object to CheckReservNotice and
 * destroys itself. Animations move m_BoardObj, but their callbacks go to this object.
 */
using UnityEngine;

public class NoticeBoard : MonoBehaviour {
	public GameObject	m_BoardObj;
	public GameObject	m_CloseButtonObj;

	/// <summary>
	/// Subclass overrides of StartInitProc run here, before the animation starts.
	/// </summary>
	protected virtual void Awake() {
		m_BoardObj.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
		m_CloseButtonObj.SetActive(false);

		StartInitProc();

		StartScaleUp();
	}

	protected virtual void StartInitProc() {
	}

	public void StartScaleUp() {
		iTween.ScaleTo(m_BoardObj, iTween.Hash("scale", new Vector3(1.1f, 1.1f, 1.1f),
												"time", 0.2f,
												"easeType", iTween.EaseType.easeOutSine,
												"isLocal", true,
												"oncomplete", "StartScaleUpComplete",
												"oncompletetarget", gameObject));
	}

	private void StartScaleUpComplete() {
		iTween.ScaleTo(m_BoardObj, iTween.Hash("scale", new Vector3(1.0f, 1.0f, 1.0f),
													"time", 0.1f,
													"easeType", iTween.EaseType.easeOutSine,
													"isLocal", true,
													"oncomplete", "StartScaleDownComplete",
													"oncompletetarget", gameObject));
	}

	private void StartScaleDownComplete() {
		m_CloseButtonObj.SetActive(true);
	}

	/// <summary>
	/// CloseButtonProc runs before the closing animation starts.
	/// </summary>
	public virtual void OnCloseButton() {
		m_CloseButtonObj.SetActive(false);
		CloseButtonProc();	
		iTween.ScaleTo(m_BoardObj, iTween.Hash("scale", new Vector3(1.1f, 1.1f, 1.1f),
												"time", 0.1f,
												"easeType", iTween.EaseType.easeOutSine,
												"isLocal", true,
												"oncomplete", "CloseScaleUpComplete",
												"oncompletetarget", gameObject));
	}

	protected virtual void CloseButtonProc() {
	}

	private void CloseScaleUpComplete() {
		iTween.ScaleTo(m_BoardObj, iTween.Hash("scale", new Vector3(0.3f, 0.3f, 0.3f),
												"time", 0.1f,
												"easeType", iTween.EaseType.easeOutSine,
												"isLocal", true,
												"oncomplete", "CloseScaleDownComplete",
												"oncompletetarget", gameObject));
	}
	
	/// <summary>
	/// Needs an object tagged ResultBoard; subclasses override this to send a different message.
	/// </summary>
	protected virtual void CloseScaleDownComplete() {
		GameObject.FindWithTag("ResultBoard").SendMessage("CheckReservNotice");
		Destroy(gameObject);
	}
}
