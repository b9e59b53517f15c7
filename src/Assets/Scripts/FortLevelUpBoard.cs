/*
 * A notice board whose share button asks the ResultBoard-tagged object to open sharing for a fort
 * level.
 */
using UnityEngine;

public class FortLevelUpBoard : NoticeBoard {

	public void OnShareButton(){
		GameObject.FindWithTag( "ResultBoard" ).SendMessage( "DispShareBoard", Const.ShareType.FORT_LEVEL );
	}
}
