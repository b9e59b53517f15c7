/*
 * Selection-screen archer model. When locked, it paints the archer, the arrow in its hand and its
 * dog with lockMaterial. Turning comes unchanged from SelectPlayer.
 */
using UnityEngine;

public class SelectPlayerArcher : SelectPlayer
{
	/// <summary>
	/// Each object needs the renderer type SetLockMaterial reads: SkinnedMeshRenderer for the
	/// archer and the dog, plain MeshRenderer for the hand arrow.
	/// </summary>
	public GameObject archerObj;			// 弓矢兵
	public GameObject archerHandArrowObj;	// 手に持っている矢
	public GameObject archerdogObj;			// 弓矢犬

	/********************************/
	/* マテリアルを変更（継承先で実装）
	/* ******************************/
	protected override void SetLockMaterial(){
		// マテリアルを設定
		archerObj.GetComponent<SkinnedMeshRenderer>().material = lockMaterial;
		// マテリアルを設定
		archerHandArrowObj.GetComponent<MeshRenderer>().material = lockMaterial;
		// マテリアルを設定
		archerdogObj.GetComponent<SkinnedMeshRenderer>().material = lockMaterial;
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
