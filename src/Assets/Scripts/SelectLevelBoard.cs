/*
 * Shows the level-select title in the current language and lays out thirty level buttons, each
 * told its number from 1 to 30 through SetLevelNo.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class SelectLevelBoard : MonoBehaviour {

	public GameObject m_LevelButtonPrefab;

	public GameObject m_TitleTextObj;
	public GameObject m_TitleTextLocalObj;

	// Use this for initialization
	void Start () {
		LocalizeProc();

		// Buttons fill rows of five, from x -240 to 240 in steps of 120. After the fifth, x resets
		// and y drops 160, so 30 buttons make six rows from y 360 down to -440.
		Vector3 _pos = new Vector3(-240f,360f,0f);
		for (int i = 0; i < 30; i++) {
			GameObject _obj = Instantiate(m_LevelButtonPrefab);	// instantiate original gameobject
			_obj.transform.SetParent(gameObject.transform, false);
			_obj.transform.localPosition = _pos;
			_obj.SendMessage("SetLevelNo", i + 1);
			_pos.x += 120f;
			if (_pos.x > 240f) {
				_pos.x = -240f;
				_pos.y -= 160f;
			}
		}
	}

	void LocalizeProc() {
		// English and Japanese use the prebuilt title object. Chinese and Korean switch to the
		// plain Text object and set its string. Any other language falls back to the prebuilt
		// title.
		if (ApplicationController.language == Const.Language.ENGLISH || 
			ApplicationController.language == Const.Language.JAPANESE) {
			m_TitleTextObj.SetActive(true);
			m_TitleTextLocalObj.SetActive(false);
		}
		else {
			m_TitleTextObj.SetActive(false);
			m_TitleTextLocalObj.SetActive(true);
			
			Text _titleText = m_TitleTextLocalObj.GetComponent<Text>();
			if (ApplicationController.language == Const.Language.CHINESE_SIMPLIFIED) {
				_titleText.text = "选择级别";
			}
			else if (ApplicationController.language == Const.Language.CHINESE_TRADITIONAL) {
				_titleText.text = "選擇級別";
			}
			else if (ApplicationController.language == Const.Language.KOREAN) {
				_titleText.text = "레벨 선택";
			}
			else {
				m_TitleTextObj.SetActive(true);
				m_TitleTextLocalObj.SetActive(false);
			}
		}
	}
}
