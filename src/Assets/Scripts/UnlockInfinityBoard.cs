/*
 * Replaces only the close action of NoticeBoard, sending UnlockInfinityReward to the object tagged
 * ResultBoard.
 */
using UnityEngine;

public class UnlockInfinityBoard : NoticeBoard {

	// 無限モード解放の報酬を受け取り、次のお知らせへ
	protected override void CloseButtonProc () {
		GameObject.FindWithTag ("ResultBoard").SendMessage ("UnlockInfinityReward");
	}
}
