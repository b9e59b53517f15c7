/*
 * Selection-screen boomerang model. When locked, it swaps its material for lockMaterial; turning
 * comes from SelectPlayer.
 */
using UnityEngine;

public class SelectPlayerBoomerang : SelectPlayer
{
	/// <summary>
	/// Must carry a SkinnedMeshRenderer, which SetLockMaterial reads.
	/// </summary>
	public GameObject boomerangmanObj;		// ブーメラン兵

	/********************************/
	/* マテリアルを変更（継承先で実装）
	/* ******************************/
	protected override void SetLockMaterial(){
		// マテリアルを設定
		boomerangmanObj.GetComponent<SkinnedMeshRenderer>().material = lockMaterial;
	}

	/******************************************/
	/* 更新（継承先でオーバーライド）
	/******************************************/
	protected override void Update ()
	{
		// 基底クラスの更新を実行
		base.Update();
	}
}
