/*
 * Runs a 6-second countdown after StartCountDown, then sends EndCountDown to the
 * ResultBoard-tagged object. Meanwhile it turns the hand 60 degrees per second clockwise and
 * pulses its own scale between 1.0 and 1.2.
 */
using UnityEngine;

public class CountdownClock : MonoBehaviour {

	public GameObject m_MoveClockHandObj;
	private bool m_OnScaleUp;
	private float m_Timer;

	private bool m_OnCountDown;
	private float m_CountdownTimer;

	//============================//
	//----- unity:イベント関数 -----//
	//============================//
	// Use this for initialization
	void Awake () {
		m_CountdownTimer = 0.0f;
		m_OnCountDown = false;
	}

	// Update is called once per frame
	void Update () {
		if( m_OnCountDown ){
			m_CountdownTimer += Time.deltaTime;
			// When time runs out, the rest of this frame still rotates and scales once more.
			if( m_CountdownTimer >= 6.0f ){
				m_OnCountDown = false;
				m_CountdownTimer = 0.0f;
				GameObject.FindWithTag("ResultBoard").SendMessage( "EndCountDown" );
			}

			m_MoveClockHandObj.transform.Rotate( new Vector3( 0.0f, 0.0f, 1.0f ) * ( Time.deltaTime * -60.0f ) );

			if( m_OnScaleUp ){
				if( m_Timer >= 1.0f ){
					m_Timer = 0.0f;
					m_OnScaleUp = false;
					
				} else {
					this.gameObject.transform.localScale = Vector3.Lerp(
						new Vector3( 1.0f, 1.0f, 1.0f ),
						new Vector3( 1.2f, 1.2f, 1.2f ),
						m_Timer
					);
				}
			} else {
				if( m_Timer >= 1.0f ){
					m_Timer = 0.0f;
					m_OnScaleUp = true;
					
				} else {
					this.gameObject.transform.localScale = Vector3.Lerp(
						new Vector3( 1.2f, 1.2f, 1.2f ),
						new Vector3( 1.0f, 1.0f, 1.0f ),
						m_Timer
					);
				}
			}

			// The pulse speed grows from 1.5 at the start to 4.5 at 6 s, so each half-pulse
			// shortens from about 0.67 s to about 0.22 s.
			float _lerpSpeed = 1.5f + m_CountdownTimer * 0.5f;
			m_Timer += Time.deltaTime * _lerpSpeed;
		}
	}

	public void StartCountDown(){
		m_Timer = 0.0f;
		m_OnScaleUp = true;
		m_OnCountDown = true;
	}

	/// <summary>
	/// This only pauses the countdown. Scale, hand angle and m_Timer stay as they are, and
	/// m_CountdownTimer is not reset, so a later StartCountDown resumes from the elapsed time.
	/// </summary>
	public void StopCountDown(){
		m_OnCountDown = false;
	}
}
