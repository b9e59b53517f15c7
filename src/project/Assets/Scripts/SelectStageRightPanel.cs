/*
 * Forwards flick and tap gestures on this panel to the stage level controller as named SendMessage
 * calls. Handlers are attached in OnEnable and detached in OnDisable, so a disabled panel sends
 * nothing.
 */
using UnityEngine;
using System;
using TouchScript.Gestures;

public class SelectStageRightPanel : MonoBehaviour {

	public GameObject m_SelectStageLevelController;

	private void OnEnable(){
		GetComponent<FlickGesture> ().Flicked += new EventHandler<EventArgs> (HandleFlick);
		GetComponent<TapGesture> ().Tapped += new EventHandler<EventArgs> (TappedHandler);
	}

	private void OnDisable(){
		// Removing a newly constructed delegate still works because delegates with the same target
		// and method compare equal.
		GetComponent<FlickGesture> ().Flicked -= new EventHandler<EventArgs> (HandleFlick);		
		GetComponent<TapGesture> ().Tapped -= new EventHandler<EventArgs> (TappedHandler);
	}

	private void HandleFlick(object sender, EventArgs e){
		FlickGesture go = sender as FlickGesture;
		// A leftward flick (negative x) sends HandleRightFlick. A rightward or purely vertical
		// flick (x of zero) sends HandleLeftFlick.
		if (go.ScreenFlickVector.x < 0) {
			m_SelectStageLevelController.SendMessage ("HandleRightFlick");
		} else {
			m_SelectStageLevelController.SendMessage ("HandleLeftFlick");
		}
	}

	private void TappedHandler(object sender, EventArgs e){
		// A tap acts like a leftward flick.
		m_SelectStageLevelController.SendMessage ("HandleRightFlick");
	}
}
