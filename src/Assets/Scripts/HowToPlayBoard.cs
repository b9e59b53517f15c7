/*
 * Shows the how-to-play image that matches the current language, with a small overshoot as it
 * opens. A tap closes it in reverse, tells the title controller, and destroys the object.
 */
using UnityEngine;
using UnityEngine.UI;

public class HowToPlayBoard : MonoBehaviour {

	public Image	howToPlayImage;
	public Sprite	howToPlayEnglishSprite;
	public Sprite	howToPlayJapaneseSprite;
	public Sprite	howToPlayZhcnSprite;
	public Sprite	howToPlayZhtwSprite;
	public Sprite	howToPlayKoSprite;

	/**
	* 初期化処理
	*/
	void OnEnable () {
		if( ApplicationController.language == Const.Language.JAPANESE ){
			howToPlayImage.sprite = howToPlayJapaneseSprite;
			
		} else if( ApplicationController.language == Const.Language.CHINESE_SIMPLIFIED ){
			howToPlayImage.sprite = howToPlayZhcnSprite;
			
		} else if( ApplicationController.language == Const.Language.CHINESE_TRADITIONAL ){
			howToPlayImage.sprite = howToPlayZhtwSprite;
			
		} else if( ApplicationController.language == Const.Language.KOREAN ){
			howToPlayImage.sprite = howToPlayKoSprite;
			
		} else {
			// Any language not listed falls back to English. The board then grows from 0 to 1.1 in
			// 0.2 s, and StartScaleUpComplete settles it at 1.0 in 0.1 s.
			howToPlayImage.sprite = howToPlayEnglishSprite;
		}

		// Scaleを0にします。
		this.gameObject.transform.localScale = new Vector3( 0.0f, 0.0f, 0.0f );

		// 大きく表示
		iTween.ScaleTo( this.gameObject, iTween.Hash(
			"scale", new Vector3( 1.1f, 1.1f, 1.1f ),
			"time", 0.2f,
			"easeType", iTween.EaseType.linear,
			"isLocal", true,
			"oncomplete", "StartScaleUpComplete",
			"oncompletetarget", this.gameObject
		));
	}

	private void StartScaleUpComplete(){
		// 大きく表示
		iTween.ScaleTo( this.gameObject, iTween.Hash(
			"scale", new Vector3( 1.0f, 1.0f, 1.0f ),
			"time", 0.1f,
			"easeType", iTween.EaseType.linear,
			"isLocal", true
		));
	}

	/// <summary>
	/// Closing first grows the board to 1.1 and then shrinks it to 0, each step taking 0.1 s.
	/// </summary>
	public void OnPanelButton(){

		// 大きく表示
		iTween.ScaleTo( this.gameObject, iTween.Hash(
			"scale", new Vector3( 1.1f, 1.1f, 1.1f ),
			"time", 0.1f,
			"easeType", iTween.EaseType.linear,
			"isLocal", true,
			"oncomplete", "CloseScaleUpComplete",
			"oncompletetarget", this.gameObject
		));
	}

	private void CloseScaleUpComplete(){
		iTween.ScaleTo( this.gameObject, iTween.Hash(
			"scale", new Vector3( 0.0f, 0.0f, 0.0f ),
			"time", 0.1f,
			"easeType", iTween.EaseType.linear,
			"isLocal", true,
			"oncomplete", "CloseScaleDownComplete",
			"oncompletetarget", this.gameObject
		));
	}

	private void CloseScaleDownComplete(){
		// The message goes out before Destroy, so the TitleController-tagged object must exist at
		// that moment.
		GameObject.FindWithTag("TitleController").SendMessage( "CloseHowToPlayBoard" );
		Destroy( this.gameObject );
	}
}
