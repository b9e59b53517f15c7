/*
 * Shows one bingo cell's number and a zombie marker that appears when the cell is hit, either from
 * saved state or live through HitBingoNo. The marker animates in and then notifies the grandparent
 * object.
 */
using UnityEngine;
using TMPro;

public class BingoSquare : MonoBehaviour {

	public GameObject m_ZombieImageObj;

	public TextMeshProUGUI m_NumberText;

	private int m_BingoNo;

	void OnEnable () {
		m_ZombieImageObj.SetActive( false );
	}

	public void SetBingoNo( BingoInfo _bingoInfo ){

		m_BingoNo = _bingoInfo.bingoNo;
		m_NumberText.text = m_BingoNo.ToString();

		// A hitStatus of 1 shows the marker at once with no animation; any other value leaves it
		// hidden, as OnEnable set it.
		if( _bingoInfo.hitStatus == 1 ){
			m_ZombieImageObj.SetActive( true );
		}
	}

	public void HitBingoNo( int _hitNo ){
	
		if( m_BingoNo == _hitNo ){

			m_ZombieImageObj.SetActive( true );
			// The marker shrinks from 1.5 to 1.0 over 0.2 s. Cells whose number does not match do
			// nothing and send no message.
			m_ZombieImageObj.transform.localScale = new Vector3( 1.5f, 1.5f, 1.5f );

			iTween.ScaleTo( m_ZombieImageObj, iTween.Hash(
				"scale", new Vector3( 1.0f,  1.0f,  1.0f ),
				"time", 0.2f,
				"easeType", iTween.EaseType.linear,
				"isLocal", true,
				"oncompletetarget", this.gameObject,
				"oncomplete", "EndScaleDown"
			));
		}
	}

	private void EndScaleDown(){
		// Goes up two levels, the cell's parent and then its parent, and that object must handle
		// SetZombieImageFinish.
		GameObject playArea = this.gameObject.transform.parent.gameObject;
		playArea.gameObject.transform.parent.SendMessage( "SetZombieImageFinish" );
	}
}
