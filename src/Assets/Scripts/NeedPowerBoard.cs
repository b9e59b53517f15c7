/*
 * A NoticeBoard variant showing the selected hero's portrait; on close it restarts the result
 * board's ad countdown instead of the base class's CheckReservNotice message.
 */
using UnityEngine;
using UnityEngine.UI;

public class NeedPowerBoard : NoticeBoard {
	public RawImage			m_PlayerRawImage;

	protected override void StartInitProc() {
		GetCharacterInfo getCharacterInfo = new GetCharacterInfo();
		string imageName = getCharacterInfo.CharacterTexture(ApplicationController.selectPlayerNo);
		m_PlayerRawImage.texture = Resources.Load(imageName) as Texture;
	}

	protected override void CloseScaleDownComplete() {
		GameObject.FindWithTag("ResultBoard").SendMessage("AdsStartCountDown");
		Destroy(gameObject);
	}
}
