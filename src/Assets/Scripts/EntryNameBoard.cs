/*
 * Edits the player nickname through on-screen key input, with a limit of 8 characters. The chosen
 * name is saved to ApplicationController and PlayerPrefs. DispBoard and DispChangeNameBoard decide
 * which message confirmation sends to the parent object.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class EntryNameBoard : MonoBehaviour {

	// UI
	public TextMeshProUGUI m_EntryNameText;

	// 非表示テキスト
	private GameObject m_ParentObj;			// 親オブジェクト

	// 非表示変数
	private string m_EntryName;				// 入力された名前
	private bool m_NoName;
	private bool m_OnNameChange;

	/**
	* 初期化処理
	*/
	void Awake () {
		m_ParentObj = this.gameObject.transform.parent.gameObject;
		m_EntryName = ApplicationController.userName;
		// A single space, an empty string and null all count as no name. The label shows " " as a
		// placeholder.
		if( m_EntryName == " " || m_EntryName == string.Empty || m_EntryName == null ){
			m_NoName = true;
			m_EntryNameText.text = " ";
		} else {
			m_NoName = false;
			m_EntryNameText.text = m_EntryName;
		}
	}

	/**
	* ニックネーム画面表示
	*/
	private void DispBoard(){
		m_OnNameChange = false;
		StartMove();
	}

	/// <summary>
	/// The board slides to x = -20 in 0.2 s and back in 0.1 s, then StartMoveBackComplete tells the
	/// parent with MoveBoardComplete.
	/// </summary>
	private void StartMove(){
		iTween.MoveTo( this.gameObject, iTween.Hash(
			"position", new Vector3( -20.0f, 0.0f, 0.0f ),
			"time", 0.2f,
			"easeType", iTween.EaseType.linear,
			"isLocal", true,
			"oncomplete", "StartMoveComplete",
			"oncompletetarget", this.gameObject
		));
	}

	/**
	* ニックネーム画面表示（ニックネーム変更）
	*/
	private void DispChangeNameBoard(){
		m_OnNameChange = true;
		StartMove();
	}

	private void StartMoveComplete(){
		iTween.MoveTo( this.gameObject, iTween.Hash(
			"position", new Vector3( 0.0f, 0.0f, 0.0f ),
			"time", 0.1f,
			"easeType", iTween.EaseType.linear,
			"isLocal", true,
			"oncomplete", "StartMoveBackComplete",
			"oncompletetarget", this.gameObject
		));
	}

	private void StartMoveBackComplete(){
		m_ParentObj.SendMessage( "MoveBoardComplete" );
	}

	/**
	* 入力された文字を名前に追加する
	*/
	public void InputName( string _chara ){
		// While there is no name, the first key replaces the placeholder and bypasses the length
		// limit.
		if( m_NoName == true ){
			m_EntryName = _chara;
			m_EntryNameText.text = m_EntryName;
			m_NoName = false;
		} else {
			// The length is checked before appending, so a multi-character key string can push the
			// name past 8.
			if( m_EntryName.Length < 8 ){
				m_EntryName += _chara;
				m_EntryNameText.text = m_EntryName;

			}
		}
	}

	public void InputBackSpace(){
		if( m_NoName == true ){
			return;
		}

		// Deleting the last character restores the placeholder and the no-name state, which blocks
		// further deletes and entry.
		if( m_EntryName.Length == 1 ){
			m_EntryName = " ";
			m_EntryNameText.text = m_EntryName;
			m_NoName = true;

		} else if( m_EntryName.Length > 1 ){
			int endChara = m_EntryName.Length - 1;
			m_EntryName = m_EntryName.Substring( 0, endChara );
			m_EntryNameText.text = m_EntryName;

		}
	}

	public void OnEntryButton(){

		if( m_NoName == true ){
			return;

		} else {
			ApplicationController.userName = m_EntryName;

			// プレイヤーデータ登録
			PlayerPrefs.SetString( Const.PlayerPrefsKey.UserName, ApplicationController.userName );
			PlayerPrefs.Save ();

			// m_OnNameChange comes from whichever display method opened the board last.
			if( m_OnNameChange == true ){
				m_ParentObj.SendMessage( "EntryNameOnChange" );
			} else {
				m_ParentObj.SendMessage( "EntryName" );
			}

		}
	}
}
