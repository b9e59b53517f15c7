/*
 * A notice board that destroys itself once its close scale-down finishes, instead of running the
 * base class's completion.
 */
using UnityEngine;

public class HelpTipsSelectLevelBoard : NoticeBoard {

	protected override void CloseScaleDownComplete(){
		Destroy( this.gameObject );
	}
}
