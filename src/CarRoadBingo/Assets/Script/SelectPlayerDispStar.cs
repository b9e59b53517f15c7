/*
 * DispStar shows the first _level of the four star objects at normal scale. GetStar does the same,
 * then pops the newest star from 1.5x back to 1x over 0.2 s with iTween. Levels outside 1..4 skip
 * the pop, and a level of 0 or less hides every star.
 */
using UnityEngine;

// ヒーローのレベルを星で表示する（星の数 = レベル、最大 Const.Player.MAX_LEVEL）
public class SelectPlayerDispStar : MonoBehaviour {

	public GameObject m_Star1Obj;
	public GameObject m_Star2Obj;
	public GameObject m_Star3Obj;
	public GameObject m_Star4Obj;

	// レベル分の星を表示
	public void DispStar (int _level) {
		GameObject[] stars = GetStars ();
		for (int i = 0; i < stars.Length; i++) {
			stars [i].SetActive (i < _level);
			stars [i].transform.localScale = new Vector3 (1, 1, 1);
		}
	}

	// レベルアップで増えた星を拡大から戻して表示
	public void GetStar (int _level) {
		DispStar (_level);

		GameObject[] stars = GetStars ();
		if (_level < 1 || _level > stars.Length) {
			return;
		}
		GameObject newStar = stars [_level - 1];
		newStar.transform.localScale = new Vector3 (1.5f, 1.5f, 1.5f);
		iTween.ScaleTo (newStar,
			iTween.Hash ("scale", new Vector3 (1, 1, 1),
				"time", 0.2f,
				"easeType", iTween.EaseType.easeOutBack,
				"isLocal", true));
	}

	private GameObject[] GetStars () {
		return new GameObject[] { m_Star1Obj, m_Star2Obj, m_Star3Obj, m_Star4Obj };
	}
}
