/*
 * Swaps a shield icon between its normal and broken objects. BreakShield shows the broken one;
 * half a second later HideShield restores the normal one and deactivates this whole object, so the
 * shield is already reset when it next appears.
 */
using UnityEngine;
using System.Collections;

public class UIShield : MonoBehaviour {

	//============================//
	//----- unity:プレハブ参照 -----//
	//============================//
	// 盾（通常）
	public GameObject m_ShieldObj;
	// 盾（破損）
	public GameObject m_BreakShieldObj;

	// 壊れた盾を見せる時間
	private const float BREAK_DISP_TIME = 0.5f;

	public void ResetShield(){
		m_ShieldObj.SetActive( true );
		m_BreakShieldObj.SetActive( false );
	}

	// 壊れた盾を見せてから消す（GamePlayUIShield.ShieldRecoveryはSetActive(true)で戻す）
	public void BreakShield(){
		m_ShieldObj.SetActive( false );
		m_BreakShieldObj.SetActive( true );
		StartCoroutine( HideShield() );
	}

	private IEnumerator HideShield(){
		yield return new WaitForSeconds( BREAK_DISP_TIME );
		// 次に表示される時は通常の盾
		ResetShield();
		gameObject.SetActive( false );
	}
}
