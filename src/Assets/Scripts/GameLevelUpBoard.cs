/*
 * A level-up notice that shows the hero at index level minus one, with a localized name, portrait,
 * and a localized change button. Choosing change saves that index as the selected player before
 * closing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

public class GameLevelUpBoard : NoticeBoard {

	public RawImage		m_PlayerRawImage;
	public TextMeshProUGUI		m_PlayerNameText;
	public Text			m_PlayerNameLocalText;

	private int playerIndex;

	public GameObject m_PlayerNameTextObj;
	public GameObject m_PlayerNameTextLocalObj;

	public GameObject m_ChangeButtonTextObj;
	public GameObject m_ChangeButtonTextLocalObj;

	protected override void Awake () {
		// The board starts at 0.3 scale, and the localized button label is set once here, not each
		// time the board is shown.
		m_BoardObj.transform.localScale = new Vector3( 0.3f, 0.3f, 0.3f );
		LocalizeProc ();
	}
	
	/// <summary>
	/// The same three-language branching as the name, applied to the change button's label. Any
	/// other language shows the default label object.
	/// </summary>
	private void LocalizeProc(){

		m_ChangeButtonTextObj.SetActive( false );
		m_ChangeButtonTextLocalObj.SetActive( false );

		if( ApplicationController.language == Const.Language.CHINESE_SIMPLIFIED ){
			m_ChangeButtonTextLocalObj.SetActive( true );
			Text ChangeText = m_ChangeButtonTextLocalObj.GetComponent<Text>();
			ChangeText.text = "换英雄";
			
		} else if( ApplicationController.language == Const.Language.CHINESE_TRADITIONAL ){
			m_ChangeButtonTextLocalObj.SetActive( true );
			Text ChangeText = m_ChangeButtonTextLocalObj.GetComponent<Text>();
			ChangeText.text = "換英雄";
		
		} else if( ApplicationController.language == Const.Language.KOREAN ){
			m_ChangeButtonTextLocalObj.SetActive( true );
			Text ChangeText = m_ChangeButtonTextLocalObj.GetComponent<Text>();
			ChangeText.text = "영웅을 바꾼다";
			
		} else {
			m_ChangeButtonTextObj.SetActive( true );
		}
	}

	public void DispGameLevelUpBoard( int _level ){
		// プレイヤーの設定
		playerIndex = _level - 1;

		// キャラクター名を表示
		SetCharacterName();

		// キャラクター画像を表示
		GetCharacterInfo characterInfo = new GetCharacterInfo();
		// Level 1 maps to index 0. Resources.Load gives null when nothing matches the path or when
		// the asset is not a Texture, which leaves the image empty.
		string characterTexturePath = characterInfo.CharacterTexture( playerIndex );
		m_PlayerRawImage.texture = Resources.Load( characterTexturePath ) as Texture;

		// ボード拡大処理
		StartScaleUp ();
	}

	/// <summary>
	/// The name comes from the language-specific lookup for the same index, and only one of the two
	/// name objects stays active.
	/// </summary>
	private void SetCharacterName(){
		GetCharacterInfo characterInfo = new GetCharacterInfo();
		m_PlayerNameTextObj.SetActive( false );
		m_PlayerNameTextLocalObj.SetActive( false );
		
		if( ApplicationController.language == Const.Language.CHINESE_SIMPLIFIED ){
			m_PlayerNameTextLocalObj.SetActive( true );
			m_PlayerNameLocalText.text = characterInfo.CharacterNameZhcn( playerIndex );

		} else if( ApplicationController.language == Const.Language.CHINESE_TRADITIONAL ){
			m_PlayerNameTextLocalObj.SetActive( true );
			m_PlayerNameLocalText.text = characterInfo.CharacterNameZhtw( playerIndex );

		} else if( ApplicationController.language == Const.Language.KOREAN ){
			m_PlayerNameTextLocalObj.SetActive( true );
			m_PlayerNameLocalText.text = characterInfo.CharacterNameKo( playerIndex );

		} else {
			m_PlayerNameTextObj.SetActive( true );
			m_PlayerNameText.text = characterInfo.CharacterName( playerIndex );
		}
	}

	/// <summary>
	/// The index is written and saved before the ResultBoard is told to change the hero, so a
	/// handler that reads the saved value sees the new one.
	/// </summary>
	public void OnChangeButton(){

		// プレイヤー設定
		ApplicationController.selectPlayerNo = playerIndex;
		PlayerPrefs.SetInt( Const.PlayerPrefsKey.PlayerNo, ApplicationController.selectPlayerNo );
		PlayerPrefs.Save();
		GameObject.FindWithTag("ResultBoard").SendMessage( "ChangeHeroCharacter" );

		// ボード縮小処理
		OnCloseButton ();
	}

	/// <summary>
	/// Uses the game-level share type, unlike the fort board's.
	/// </summary>
	public void OnShareButton(){
		GameObject.FindWithTag( "ResultBoard" ).SendMessage( "DispShareBoard", Const.ShareType.GAME_LEVEL );
	}
}
