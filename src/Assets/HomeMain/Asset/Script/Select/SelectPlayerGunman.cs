/*
 * Selection-screen gunman model with no lock override, so the empty base SetLockMaterial runs and
 * a locked gunman keeps its normal look.
 */
using UnityEngine;

public class SelectPlayerGunman : SelectPlayer
{
	/******************************************/
	/* 更新（継承先でオーバーライド）
	/******************************************/
	protected override void Update ()
	{
		// 基底クラスの更新を実行
		base.Update();
	}
}
