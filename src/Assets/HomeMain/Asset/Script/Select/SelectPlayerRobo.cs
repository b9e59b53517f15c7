/*
 * Selection-screen robot model built from four parts. When locked, it paints body, head and both
 * punches with lockMaterial; turning comes from SelectPlayer.
 */
using UnityEngine;

public class SelectPlayerRobo : SelectPlayer
{
	/// <summary>
	/// Body and head need a SkinnedMeshRenderer, while the two punches need a plain MeshRenderer,
	/// to match what SetLockMaterial reads.
	/// </summary>
	public GameObject roboBodyObj;			// ロボット体
	public GameObject roboHeadObj;			// ロボット頭
	public GameObject rightPunchObj;		// 右パンチ
	public GameObject leftPunchObj;			// 左パンチ
	
	/********************************/
	/* マテリアルを変更（継承先で実装）
	/* ******************************/
	protected override void SetLockMaterial(){
		// マテリアルを設定
		roboBodyObj.GetComponent<SkinnedMeshRenderer>().material = lockMaterial;
		// マテリアルを設定
		roboHeadObj.GetComponent<SkinnedMeshRenderer>().material = lockMaterial;
		// マテリアルを設定
		rightPunchObj.GetComponent<MeshRenderer>().material = lockMaterial;
		// マテリアルを設定
		leftPunchObj.GetComponent<MeshRenderer>().material = lockMaterial;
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
