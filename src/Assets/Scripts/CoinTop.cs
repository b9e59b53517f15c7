/*
 * Shows a coin count and shifts the coin icon left by 31 units per digit, plus 6 more when the
 * leading digit is above 1.
 */
using UnityEngine;
using TMPro;

public class CoinTop : MonoBehaviour {

	public GameObject m_CoinImageObj;
	public TextMeshProUGUI m_CoinText;

	void Awake () {
	}

	public void SetCoinText( int _coin ){

		// テキスト
		m_CoinText.text = _coin.ToString();

		// 桁数を計算
		int coinDigit = ( _coin == 0 ) ? 1 : ( int )( Mathf.Log10( _coin ) )+ 1 ;
		// 座標を計算
		int coinPosNum = -31 * coinDigit;

		// The loop ends with coinNum holding the leading digit. For example, 2345 has 4 digits,
		// giving x = -124, and its leading digit 2 moves it to -130.
		int coin = _coin;
		int coinNum = 0;
		for( int i = 0 ; i < coinDigit ; i++ ){
			coinNum = coin % 10;
			coin /= 10;
		}

		if( coinNum > 1 ){
			coinPosNum -= 6;
		}

		// 座標をセット
		m_CoinImageObj.transform.localPosition = new Vector3( ( float )( coinPosNum ), -4.0f, 0.0f );
	}
}
