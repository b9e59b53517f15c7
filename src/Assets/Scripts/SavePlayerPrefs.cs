/*
 * Each public method turns one static ApplicationController array into a digit string with
 * ToDigits and saves it to PlayerPrefs at once, in the format LoadDigits reads back.
 */
using UnityEngine;

// ApplicationController の配列を PlayerPrefs に保存する（数字文字列、1文字 = 1要素）
public class SavePlayerPrefs {

	// 初回ヘルプの表示済み
	public void HelpTips () {
		PlayerPrefs.SetString (Const.PlayerPrefsKey.HelpTips, ToDigits (ApplicationController.helpTips));
		PlayerPrefs.Save ();
	}

	// ヒーローのレベル（0 = 未開放）
	public void PlayerLevel () {
		PlayerPrefs.SetString (Const.PlayerPrefsKey.PlayerLevel, ToDigits (ApplicationController.playerLevel));
		PlayerPrefs.Save ();
	}

	private string ToDigits (int[] _values) {
		string digits = string.Empty;
		for (int i = 0; i < _values.Length; i++) {
			digits += _values [i].ToString ();
		}
		return digits;
	}
}
