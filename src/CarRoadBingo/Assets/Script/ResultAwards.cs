/*
 * Shows the three per-stage awards on the result screen and pays 100 coins for each award earned
 * for the first time. DispInitResultAwards shows the awards already held for the stage.
 * DispResultAwards then runs a coroutine that, for each award newly earned in this result, saves
 * it to PlayerPrefs, pops its icon in and starts an iTween chain that drops a plus-coin marker and
 * adds the coins. Each award sets its own end flag, either at once when nothing is new or when its
 * chain finishes, and Update sends the total to the ResultBoard-tagged object once all three flags
 * are set.
 */
using UnityEngine;
using System.Collections;

public class ResultAwards : MonoBehaviour {

	public GameObject	m_AllDestroyAwardsObj;
	public GameObject	m_NoDamageAwardsObj;
	public GameObject	m_AllRescueAwardsObj;

	public GameObject	m_AllDestroyText;
	public GameObject	m_NoDamageText;
	public GameObject	m_AllRescueText;

	public GameObject	m_AllDestroyPlusCoinObj;
	public GameObject	m_NoDamagePlusCoinObj;
	public GameObject	m_AllRescuePlusCoinObj;

	public GameObject	m_CoinGetInfoObj;

	/// <summary>
	/// The end flags start false and are set only by the coroutine or its tween callbacks, so
	/// Update reports nothing before DispResultAwards runs.
	/// </summary>
	private bool		m_OnEndAllDestroy;
	private bool		m_OnEndNoDamage;
	private bool		m_OnEndAllRescue;
	private int			m_AddResultCoins;
	/// <summary>
	/// Cleared after the single report, so EndResultAwards is sent once per object.
	/// </summary>
	private bool		m_OnCheckAddCoins = true;

	private void Update () {
		// For example, two new awards and one already held give m_AddResultCoins 200, which is
		// sent as the message argument.
		if (m_OnCheckAddCoins && m_OnEndAllDestroy && m_OnEndNoDamage && m_OnEndAllRescue) {
			m_OnCheckAddCoins = false;
			GameObject.FindWithTag ("ResultBoard").SendMessage ("EndResultAwards", m_AddResultCoins);
		}
	}

	public void DispInitResultAwards () {
		// stageLevel is 1-based: stage 1 reads element 0 of each award array.
		int idx = ApplicationController.stageLevel - 1;

		// Each award shows either its icon or its placeholder text, never both.
		if (ApplicationController.awardsAllDestroy [idx] == Const.Awards.AWARD_OFF) {//全壊滅エフェクトOFF
			m_AllDestroyAwardsObj.SetActive (false);
			m_AllDestroyText.SetActive (true);
		} else {//全壊滅エフェクト表示
			m_AllDestroyAwardsObj.SetActive (true);
			m_AllDestroyText.SetActive (false);
		}
		if (ApplicationController.awardsNoDamage [idx] == Const.Awards.AWARD_OFF) {//ノーダメージエフェクトOFF
			m_NoDamageAwardsObj.SetActive (false);
			m_NoDamageText.SetActive (true);
		} else {//ノーダメージエフェクト表示
			m_NoDamageAwardsObj.SetActive (true);
			m_NoDamageText.SetActive (false);
		}
		if (ApplicationController.awardsAllRescue [idx] == Const.Awards.AWARD_OFF) {//全救出エフェクトOFF
			m_AllRescueAwardsObj.SetActive (false);
			m_AllRescueText.SetActive (true);
		} else {//全救出エフェクト表示
			m_AllRescueAwardsObj.SetActive (true);
			m_AllRescueText.SetActive (false);
		}
	}

	public void DispResultAwards (ResultInfo _resultInfo) {
		StartCoroutine (DispResultAwardsProc (_resultInfo));
	}

	private IEnumerator DispResultAwardsProc (ResultInfo _resultInfo) {
		int idx = ApplicationController.stageLevel - 1;

		// The reward needs both conditions: the award was not held before for this stage and it
		// was earned in this result, so earning it again pays nothing.
		if (ApplicationController.awardsAllDestroy [idx] == Const.Awards.AWARD_OFF && _resultInfo.awardsAllDestroy == Const.Awards.AWARD_ON) {//全壊滅エフェクト

			ApplicationController.awardsAllDestroy [idx] = Const.Awards.AWARD_ON;
			// The whole array is saved as one string of its elements written back to back;
			// elements that print as 1, 0 and 1 give 101.
			string setString = ApplicationController.awardsAllDestroy [0].ToString ();
			for (int i = 1; i < ApplicationController.awardsAllDestroy.Length; i ++) {
				setString += ApplicationController.awardsAllDestroy [i].ToString ();
			}
			PlayerPrefs.SetString (Const.PlayerPrefsKey.AwardsAllDestroy, setString);
			PlayerPrefs.Save ();

			// The 0.3 s wait pauses only this coroutine; the tween chain started below runs on its
			// own, so a later award can start while an earlier award's coin marker is still
			// moving.
			yield return new WaitForSeconds (0.3f);
			m_AllDestroyAwardsObj.SetActive (true);
			// Starting at 1.5 and shrinking to 1 over 0.2 s gives the pop; its completion starts
			// the coin marker.
			m_AllDestroyAwardsObj.transform.localScale = new Vector3 (1.5f, 1.5f, 1.5f);
			m_AllDestroyText.SetActive (false);
			iTween.ScaleTo (m_AllDestroyAwardsObj, 
				iTween.Hash ("scale", new Vector3 (1, 1, 1),
					"time", 0.2f,
					"easeType", iTween.EaseType.linear,
					"isLocal", true,
					"oncompletetarget", this.gameObject,
					"oncomplete", "EndScaleAllDestroyComplete"));
			
		} else {
			// Nothing is new here, so this award counts as finished at once.
			m_OnEndAllDestroy = true;
		}

		if (ApplicationController.awardsNoDamage [idx] == Const.Awards.AWARD_OFF && _resultInfo.awardsNoDamage == Const.Awards.AWARD_ON) {//ノーダメージエフェクト

			ApplicationController.awardsNoDamage [idx] = Const.Awards.AWARD_ON;
			string setString = ApplicationController.awardsNoDamage [0].ToString ();
			for (int i = 1; i < ApplicationController.awardsNoDamage.Length; i ++) {
				setString += ApplicationController.awardsNoDamage [i].ToString ();
			}
			PlayerPrefs.SetString (Const.PlayerPrefsKey.AwardsNoDamage, setString);
			PlayerPrefs.Save ();

			yield return new WaitForSeconds (0.3f);
			m_NoDamageAwardsObj.SetActive (true);
			m_NoDamageAwardsObj.transform.localScale = new Vector3 (1.5f, 1.5f, 1.5f);
			m_NoDamageText.SetActive (false);
			iTween.ScaleTo (m_NoDamageAwardsObj, 
				iTween.Hash ("scale", new Vector3 (1, 1, 1),
					"time", 0.2f,
					"easeType", iTween.EaseType.linear,
					"isLocal", true,
					"oncompletetarget", this.gameObject,
					"oncomplete", "EndScaleNoDamageComplete"));
			
		} else {
			m_OnEndNoDamage = true;
		}

		if (ApplicationController.awardsAllRescue [idx] == Const.Awards.AWARD_OFF && _resultInfo.awardsAllRescue == Const.Awards.AWARD_ON) {//全救出エフェクト

			ApplicationController.awardsAllRescue [idx] = Const.Awards.AWARD_ON;
			string setString = ApplicationController.awardsAllRescue [0].ToString ();
			for (int i = 1; i < ApplicationController.awardsAllRescue.Length; i ++) {
				setString += ApplicationController.awardsAllRescue [i].ToString ();
			}
			PlayerPrefs.SetString (Const.PlayerPrefsKey.AwardsAllRescue, setString);
			PlayerPrefs.Save ();

			yield return new WaitForSeconds (0.3f);
			m_AllRescueAwardsObj.SetActive (true);
			m_AllRescueAwardsObj.transform.localScale = new Vector3 (1.5f, 1.5f, 1.5f);
			m_AllRescueText.SetActive (false);
			iTween.ScaleTo (m_AllRescueAwardsObj, 
				iTween.Hash ("scale", new Vector3 (1, 1, 1),
					"time", 0.2f,
					"easeType", iTween.EaseType.linear,
					"isLocal", true,
					"oncompletetarget", this.gameObject,
					"oncomplete", "EndScaleAllRescueComplete"));
		} else {
			m_OnEndAllRescue = true;
		}
	}


	/// <summary>
	/// Second step of the chain: the plus-coin marker, now shown, rises to local y 30 in 0.1 s at
	/// its current x.
	/// </summary>
	private void EndScaleAllDestroyComplete () {
		m_AllDestroyPlusCoinObj.SetActive (true);

		iTween.MoveTo (m_AllDestroyPlusCoinObj, 
			iTween.Hash (
				"position", new Vector3 (m_AllDestroyPlusCoinObj.transform.localPosition.x, 30, 0),
				"time", 0.1f,
				"easeType", iTween.EaseType.linear,
				"isLocal", true,
				"oncomplete", "AllDestroyPlusCoinFirstMoveComplete",
				"oncompletetarget", this.gameObject
			)
		);
	}

	/// <summary>
	/// Third step: the marker falls to local y -70 in 0.2 s.
	/// </summary>
	private void AllDestroyPlusCoinFirstMoveComplete () {
		iTween.MoveTo (m_AllDestroyPlusCoinObj, 
			iTween.Hash (
				"position", new Vector3 (m_AllDestroyPlusCoinObj.transform.localPosition.x, -70, 0),
				"time", 0.2f,
				"easeType", iTween.EaseType.linear,
				"isLocal", true,
				"oncomplete", "AllDestroyPlusCoinSecondMoveComplete",
				"oncompletetarget", this.gameObject
			)
		);
	}

	/// <summary>
	/// Last step: 100 coins go to the ResultCoin display and to the total that Update reports, then
	/// the flag lets Update finish.
	/// </summary>
	private void AllDestroyPlusCoinSecondMoveComplete () {
		m_CoinGetInfoObj.GetComponent<ResultCoin> ().AddCoin (100);
		m_AddResultCoins += 100;
		m_OnEndAllDestroy = true;
	}

	/// <summary>
	/// Same chain as the AllDestroy one, for the no-damage award.
	/// </summary>
	private void EndScaleNoDamageComplete () {
		m_NoDamagePlusCoinObj.SetActive (true);

		iTween.MoveTo (m_NoDamagePlusCoinObj, 
			iTween.Hash (
				"position", new Vector3 (m_NoDamagePlusCoinObj.transform.localPosition.x, 30, 0),
				"time", 0.1f,
				"easeType", iTween.EaseType.linear,
				"isLocal", true,
				"oncomplete", "NoDamagePlusCoinFirstMoveComplete",
				"oncompletetarget", this.gameObject
			)
		);
	}

	private void NoDamagePlusCoinFirstMoveComplete () {
		iTween.MoveTo (m_NoDamagePlusCoinObj, 
			iTween.Hash (
				"position", new Vector3 (m_NoDamagePlusCoinObj.transform.localPosition.x, -70, 0),
				"time", 0.2f,
				"easeType", iTween.EaseType.linear,
				"isLocal", true,
				"oncomplete", "NoDamagePlusCoinSecondMoveComplete",
				"oncompletetarget", this.gameObject
			)
		);
	}

	/// <summary>
	/// Adds the no-damage 100 coins and marks that award done.
	/// </summary>
	private void NoDamagePlusCoinSecondMoveComplete () {
		m_CoinGetInfoObj.GetComponent<ResultCoin> ().AddCoin (100);
		m_AddResultCoins += 100;
		m_OnEndNoDamage = true;
	}

	/// <summary>
	/// Same chain as the AllDestroy one, for the all-rescue award.
	/// </summary>
	private void EndScaleAllRescueComplete () {
		m_AllRescuePlusCoinObj.SetActive (true);

		iTween.MoveTo (m_AllRescuePlusCoinObj, 
			iTween.Hash (
				"position", new Vector3 (m_AllRescuePlusCoinObj.transform.localPosition.x, 30, 0),
				"time", 0.1f,
				"easeType", iTween.EaseType.linear,
				"isLocal", true,
				"oncomplete", "AllRescuePlusCoinFirstMoveComplete",
				"oncompletetarget", this.gameObject
			)
		);
	}

	private void AllRescuePlusCoinFirstMoveComplete () {
		iTween.MoveTo (m_AllRescuePlusCoinObj, 
			iTween.Hash (
				"position", new Vector3 (m_AllRescuePlusCoinObj.transform.localPosition.x, -70, 0),
				"time", 0.2f,
				"easeType", iTween.EaseType.linear,
				"isLocal", true,
				"oncomplete", "AllRescuePlusCoinSecondMoveComplete",
				"oncompletetarget", this.gameObject
			)
		);
	}

	/// <summary>
	/// Adds the all-rescue 100 coins and marks that award done.
	/// </summary>
	private void AllRescuePlusCoinSecondMoveComplete () {
		m_CoinGetInfoObj.GetComponent<ResultCoin> ().AddCoin (100);
		m_AddResultCoins += 100;
		m_OnEndAllRescue = true;
	}

}
