/*
 * Selection-screen spearman model. When locked, it paints the figure and its spear with
 * lockMaterial; turning comes from SelectPlayer.
 */
using UnityEngine;

public class SelectPlayerSpearman : SelectPlayer
{
	/// <summary>
	/// The figure needs a SkinnedMeshRenderer and the spear a plain MeshRenderer.
	/// </summary>
	public GameObject spearmanObj;			// スピア兵
	public GameObject spearObj;			// 槍

	/********************************/
	/* マテリアルを変更（継承先で実装）
	/* ******************************/
	protected override void SetLockMaterial(){
		// マテリアルを設定
		spearmanObj.GetComponent<SkinnedMeshRenderer>().material = lockMaterial;
		// マテリアルを設定
		spearObj.GetComponent<MeshRenderer>().material = lockMaterial;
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
