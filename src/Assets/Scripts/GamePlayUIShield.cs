/*
 * Drives the three shield icons. Recovery activates icons from the first upward. Damage takes the
 * number of shields left and breaks the surplus from the third downward.
 */
using UnityEngine;

public class GamePlayUIShield : MonoBehaviour {
	
	//============================//
	//----- unity:プレハブ参照 -----//
	//============================//
	public GameObject m_Shield1Obj;
	public GameObject m_Shield2Obj;
	public GameObject m_Shield3Obj;

	public void DispShieldProc(){
		m_Shield1Obj.SetActive( true );
		m_Shield2Obj.SetActive( true );
		m_Shield3Obj.SetActive( true );
		
		// Each icon is reset after it is activated.
		m_Shield1Obj.GetComponent<UIShield>().ResetShield();
		m_Shield2Obj.GetComponent<UIShield>().ResetShield();
		m_Shield3Obj.GetComponent<UIShield>().ResetShield();
	}
	
	public void UnDispShieldProc(){
		m_Shield1Obj.SetActive( false );
		m_Shield2Obj.SetActive( false );
		m_Shield3Obj.SetActive( false );
	}
	
	/// <summary>
	/// Icons are only switched on here, and none are reset. A value of 3 shows all, 2 shows the
	/// first two, and any other value shows just the first.
	/// </summary>
	public void ShieldRecovery( int _value ){
		if( _value == 3 ){
			m_Shield1Obj.SetActive( true );
			m_Shield2Obj.SetActive( true );
			m_Shield3Obj.SetActive( true );
		} else if( _value == 2 ) {
			m_Shield1Obj.SetActive( true );
			m_Shield2Obj.SetActive( true );
		} else {
			m_Shield1Obj.SetActive( true );
		}
	}
	
	/// <summary>
	/// A value of 2 breaks the third icon, and 1 breaks the third and second. Any other value,
	/// including 0 and 3, breaks all three.
	/// </summary>
	public void ShieldDamage( int _value ){
		if( _value == 2 ){
			BreakShield3();
		} else if ( _value == 1 ){
			BreakShield3();
			BreakShield2();
		} else {
			BreakShield3();
			BreakShield2();
			BreakShield1();
		}
	}
	
	/// <summary>
	/// Only icons that are still active are broken, so repeated damage does not break hidden
	/// shields again.
	/// </summary>
	private void BreakShield3(){
		if( m_Shield3Obj.activeSelf == true ){
			m_Shield3Obj.GetComponent<UIShield>().BreakShield();
		}
	}
	
	private void BreakShield2(){
		if( m_Shield2Obj.activeSelf == true ){
			m_Shield2Obj.GetComponent<UIShield>().BreakShield();
		}
	}
	
	private void BreakShield1(){
		if( m_Shield1Obj.activeSelf == true ){
			m_Shield1Obj.GetComponent<UIShield>().BreakShield();
		}
	}
}
