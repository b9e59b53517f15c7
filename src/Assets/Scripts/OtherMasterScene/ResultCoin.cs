/*
 * Shows the coins earned on the result board and adds them to the global coin count, saves that
 * count to PlayerPrefs and asks the ResultBoard-tagged object to redraw its total.
 */
using UnityEngine;
using TMPro;

public class ResultCoin : MonoBehaviour
{
		public TextMeshProUGUI m_GetCoinText;
		private int m_Coin;

		public void DispCoin (ResultInfo _resultInfo)
		{
				m_Coin = _resultInfo.coin;
				m_GetCoinText.text = "x " + m_Coin.ToString (); 

				ApplicationController.coinCount += _resultInfo.coin;
				SaveCoin ();
		}

		/// <summary>
		/// Raises the shown amount on top of what DispCoin set, e.g. 10 shown plus 10 gives "x 20".
		/// </summary>
		public void AddCoin (int _addCoin)
		{
				m_Coin += _addCoin;
				m_GetCoinText.text = "x " + m_Coin.ToString (); 

				ApplicationController.coinCount += _addCoin;
				SaveCoin ();
		}

		void SaveCoin ()
		{
				PlayerPrefs.SetInt (Const.PlayerPrefsKey.CoinCount, ApplicationController.coinCount);
				PlayerPrefs.Save ();
	
				//所持コイン数を更新する
				GameObject.FindWithTag ("ResultBoard").SendMessage ("DispTotalCoin");
		}
}
