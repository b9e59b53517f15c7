/*
 * A NoticeBoard that only adds the selected hero's portrait and keeps the base close behavior,
 * which messages CheckReservNotice.
 */
using UnityEngine;
using UnityEngine.UI;

public class NeedPowerNoticeBoard : NoticeBoard {
	public RawImage			m_PlayerRawImage;
	
	protected override void StartInitProc() {
		GetCharacterInfo getCharacterInfo = new GetCharacterInfo();
		string imageName = getCharacterInfo.CharacterTexture(ApplicationController.selectPlayerNo);
		m_PlayerRawImage.texture = Resources.Load(imageName) as Texture;
	}
}
