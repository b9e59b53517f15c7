/*
 * Share popup that scales up when enabled, picks an image and message by share type, and opens an
 * Android share intent with them. SetShareType must be called before sharing, since it stores the
 * type and loads the texture that both share buttons use. Scale tweens chain through oncomplete
 * callbacks. Closing shrinks the board, restarts the result board's ad countdown for score shares,
 * and destroys this object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Prime31;

public class ShareBoard : MonoBehaviour {

	public GameObject m_BoardObj;
	public GameObject m_CloseButtonObj;
	
	private int shareType;
	private Texture2D shareTexture;

	void OnEnable() {
		// Starts at 0.3 scale and grows past full size to 1.1, then StartScaleUpComplete settles
		// it at 1. The close button appears only once this ends.
		m_BoardObj.transform.localScale= new Vector3(0.3f, 0.3f, 0.3f);
		m_CloseButtonObj.SetActive(false);
		
		iTween.ScaleTo(m_BoardObj, iTween.Hash("scale",new Vector3(1.1f, 1.1f, 1.1f),"time",0.2f,"easeType", iTween.EaseType.easeOutBack,"isLocal",true,
		                                       "oncomplete","StartScaleUpComplete","oncompletetarget",this.gameObject));
	}
	
	void StartScaleUpComplete() {
		iTween.ScaleTo(m_BoardObj, iTween.Hash("scale",new Vector3(1f, 1f, 1f),"time",0.1f,"easeType", iTween.EaseType.easeOutBack,"isLocal",true,
		                                       "oncomplete","StartScaleDownComplete","oncompletetarget",this.gameObject));
	}
	
	void StartScaleDownComplete() {
		m_CloseButtonObj.SetActive(true);
	}

	public void SetShareType(int _type) {
		shareType = _type;
		// The texture is loaded once here and reused for every share from this board.
		shareTexture = GetShareImage();
	}

	public void OnCloseButton() {
		m_CloseButtonObj.SetActive(false);
		iTween.ScaleTo(m_BoardObj, iTween.Hash("scale",new Vector3(1.1f, 1.1f, 1.1f),"time",0.1f,"easeType", iTween.EaseType.easeOutBack,"isLocal",true,
		                                       "oncomplete","CloseScaleDown","oncompletetarget",this.gameObject));
	}

	void CloseScaleDown() {
		iTween.ScaleTo(m_BoardObj, iTween.Hash("scale",new Vector3(0.3f,0.3f,0.3f),"time",0.1f,"easeType", iTween.EaseType.easeOutBack,"isLocal",true,
		                                       "oncomplete","CloseScaleDownComplete","oncompletetarget",this.gameObject));
	}

	void CloseScaleDownComplete() {
		// Only score shares hand control back to the result board's ad countdown.
		if (shareType == Const.ShareType.SCORE) {
			GameObject.FindWithTag("ResultBoard").SendMessage("AdsStartCountDown");
		}
		// Destroyed rather than deactivated, so each share needs a new instance.
		Destroy(this.gameObject);
	}

	public void OnTwitterButton() {
		StartCoroutine(PostTwitter());
	}

	public void OnNativeShareButton() {
		StartCoroutine(PostNativeShare());
	}

	IEnumerator PostTwitter() {
		// Both share routines wait until the frame has finished rendering before building the
		// message and opening the intent.
		yield return new WaitForEndOfFrame();

		string message = GetShareMessage();

		// Differs from PostNativeShare only in the last argument: "twi" here and empty there.
		AndroidSocialGate.StartShareIntent("Hello Share Intent", message, shareTexture, "twi");
	}

	IEnumerator PostNativeShare() {
		yield return new WaitForEndOfFrame();
		
		string message = GetShareMessage();
		
		AndroidSocialGate.StartShareIntent("Hello Share Intent", message, shareTexture, string.Empty);
	}

	/// <summary>
	/// Score and ranking shares use the character texture for the selected hero or the best hero.
	/// Level shares use the character at gameLevel - 1, so gameLevel 3 picks character 2. Fort
	/// shares use a fixed resource name.
	/// </summary>
	Texture2D GetShareImage() {
		string _imageStr = string.Empty;
		if (shareType == Const.ShareType.SCORE) {
			GetCharacterInfo _getCharInfo = new GetCharacterInfo();
			_imageStr = _getCharInfo.CharacterTexture(ApplicationController.selectPlayerNo);
		}
		else if (shareType == Const.ShareType.GAME_LEVEL) {
			GetCharacterInfo _getCharInfo = new GetCharacterInfo();
			_imageStr = _getCharInfo.CharacterTexture(ApplicationController.gameLevel - 1);
		}
		else if (shareType == Const.ShareType.FORT_LEVEL) {
			_imageStr = "fortGuard";
		}
		else if (shareType == Const.ShareType.RANKING) {
			GetCharacterInfo _getCharInfo = new GetCharacterInfo();
			_imageStr = _getCharInfo.CharacterTexture(ApplicationController.bestHero);
		}
		
		return Resources.Load(_imageStr) as Texture2D;
	}

	/// <summary>
	/// Every type gets the same store label appended. Score shares use the current game score and
	/// ranking shares use the saved best score; an unmatched type gets no message text.
	/// </summary>
	string GetShareMessage() {
		string _message = string.Empty;
		string _urlLabel = "iOS[goo.gl/IBP1ri] Android[goo.gl/9Et0Lv]";

		if (shareType == Const.ShareType.SCORE) {
			_message = "I just got " + GameplayController.gameScore + " points in #HeroOrDead " + _urlLabel;
		}
		else if (shareType == Const.ShareType.GAME_LEVEL) {
			_message = "Unlock new Character in #HeroOrDead " + _urlLabel;
		}
		else if (shareType == Const.ShareType.FORT_LEVEL) {
			_message = "The Fort Upgrade ! Get new Guard in #HeroOrDead " + _urlLabel;
		}
		else if (shareType == Const.ShareType.RANKING) {
			_message = "My Ranking score is " + ApplicationController.bestScore + " points in #HeroOrDead " + _urlLabel;
		}
		return _message;
	}

	void HandleOnTwitterPostResult( SA.Common.Models.Result res ) {
		if( res.IsSucceeded )
			IOSNativePopUpManager.showMessage("Twitter", "Post Success!");
		else
			IOSNativePopUpManager.showMessage("Twitter", "Post Failed :(");
	}

}
