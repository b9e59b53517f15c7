/*
 * Passes a button's configured character, or a backspace, to the name board by SendMessage, and
 * shows that character as the button's label.
 */
using UnityEngine;
using TMPro;

public class EntryNameInputButton : MonoBehaviour {

	public string m_ButtonCharacter;

	public TextMeshProUGUI m_ButtonText;
	public GameObject m_EntryNameBoardObj;
	/**
	* 初期化処理
	*/
	void Awake () {
		m_ButtonText.text = m_ButtonCharacter;
	}

	/**
	* キーボードボタンが押された場合
	*/
	public void OnInputButton(){
		m_EntryNameBoardObj.SendMessage( "InputName", m_ButtonCharacter );
	}

	public void OnBackButton(){
		m_EntryNameBoardObj.SendMessage( "InputBackSpace" );
	}
}
