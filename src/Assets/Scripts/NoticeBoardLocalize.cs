/*
 * On each enable, hides all four text variants, then shows exactly one: simplified Chinese,
 * traditional Chinese, Korean, or m_TextObj for every other language.
 */
using UnityEngine;

public class NoticeBoardLocalize : MonoBehaviour {
	public GameObject m_TextObj;
	public GameObject m_TextObjzhcn;
	public GameObject m_TextObjzhtw;
	public GameObject m_TextObjko;
	
	void OnEnable() {
		m_TextObj.SetActive(false);
		m_TextObjzhcn.SetActive(false);
		m_TextObjzhtw.SetActive(false);
		m_TextObjko.SetActive(false);
		if (ApplicationController.language == Const.Language.CHINESE_SIMPLIFIED) {
			m_TextObjzhcn.SetActive(true);
		} else if (ApplicationController.language == Const.Language.CHINESE_TRADITIONAL) {
			m_TextObjzhtw.SetActive(true);
		} else if (ApplicationController.language == Const.Language.KOREAN) {
			m_TextObjko.SetActive(true);
		} else {
			m_TextObj.SetActive(true);
		}
	}
}
