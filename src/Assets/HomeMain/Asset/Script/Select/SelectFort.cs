/*
 * Builds the fort scenery for a selection screen. DispFort first calls DeleteFort to clear what it
 * can find, then creates one of three fort prefabs at a fixed transform chosen by level, and adds
 * zero, one or two watchtowers beside it. The fort and the two box fields are the only references
 * this component keeps. Watchtowers are not stored; DeleteFort finds them again by their
 * "FortGuard" tag, so the guard prefab must carry that tag to be removed.
 */
using UnityEngine;

public class SelectFort : MonoBehaviour 
{
	public GameObject fort1Prefab;		// レベル１要塞
	public GameObject fort2Prefab;		// レベル２要塞
	public GameObject fort3Prefab;		// レベル３要塞
	public GameObject fortGuardPrefab;	// 見張塔
	public GameObject boxPrefab;		// ボックス

	private GameObject fortObj;			// 要塞Object
	private GameObject box1Obj;			// ボックス左
	private GameObject box2Obj;			// ボックス右

	/***********************/
	/* 要塞を表示する
	/**********************/
	/// <param name="_fortLevel">要塞レベル</param>
	public void DispFort(int _fortLevel){

		// 要塞を削除する
		DeleteFort ();

		// Any level other than 1 or 2, including 0 or a negative value, falls to the default
		// branch and gets the level 3 fort with both towers.
		switch (_fortLevel) {
		case 1:	// レベル１

			// 要塞を配置する
			fortObj = (GameObject)Instantiate (fort1Prefab);
			// The object has no parent, so localPosition here is a world position. The level 1
			// fort sits nearer (z 3.6) and is shallower (z scale 1.25) than higher levels, which
			// use z 5 and 1.6.
			fortObj.transform.localPosition = new Vector3 (0, 0.7f, 3.6f);
			fortObj.transform.rotation = Quaternion.Euler (new Vector3 (0, 180, 0));
			fortObj.transform.localScale = new Vector3 (2.3f, 0.1f, 1.25f);

			break;
		case 2: // レベル２
			
			// 要塞を配置する
			fortObj = (GameObject)Instantiate (fort2Prefab);
			fortObj.transform.localPosition = new Vector3 (0, 0.7f, 5);
			fortObj.transform.rotation = Quaternion.Euler (new Vector3 (0, 180, 0));
			fortObj.transform.localScale = new Vector3 (2.3f, 0.1f, 1.6f);

			// 左見張塔を配置する
			DispLeftFortGuard ();
				
			break;
		default: // レベル３以上
			// 要塞を配置する
			fortObj = (GameObject)Instantiate (fort3Prefab);
			fortObj.transform.localPosition = new Vector3 (0, 0.7f, 5);
			fortObj.transform.rotation = Quaternion.Euler (new Vector3 (0, 180, 0));
			fortObj.transform.localScale = new Vector3 (2.3f, 0.1f, 1.6f);

			// 左見張塔を配置する
			DispLeftFortGuard ();
			// 右見張塔を配置する
			DispRightFortGuard ();

			break;
		}
	}

	/******************************/
	/* 左見張塔を配置する
	/******************************/
	private void DispLeftFortGuard(){
		
		// オブジェクトを生成
		GameObject fortGuardObj = (GameObject)Instantiate (fortGuardPrefab);
		// The left tower at x -5.7 mirrors the right tower at x 5.7, at the same height and depth.
		fortGuardObj.transform.position = new Vector3 (-5.7f, 1.1f, 10f);
		fortGuardObj.transform.rotation = Quaternion.Euler (new Vector3 (0, 0, 0));
	}

	/******************************/
	/* 右見張塔を配置する
	/******************************/
	private void DispRightFortGuard(){
		
		// オブジェクトを生成
		GameObject fortGuardObj = (GameObject)Instantiate (fortGuardPrefab);
		fortGuardObj.transform.position = new Vector3 (5.7f, 1.1f, 10f);
		fortGuardObj.transform.rotation = Quaternion.Euler (new Vector3 (0, 0, 0));

		// 右見張塔をセットする
		fortGuardObj.GetComponent<FortGuard> ().SetRightFortGuard ();
	}

	/***********************/
	/* ボックスを配置する
	/**********************/
	private void DispBoc(){
		
		// ボックスを左右に配置する
		box1Obj = (GameObject)Instantiate (boxPrefab);
		// The boxes sit symmetrically at x -8.5 and 8.5 but are turned differently, -50 and 10
		// degrees about y.
		box1Obj.transform.localPosition = new Vector3 (-8.5f, 1f, 7.3f);
		box1Obj.transform.rotation = Quaternion.Euler (new Vector3 (0, -50f, 0));
		box2Obj = (GameObject)Instantiate (boxPrefab);
		box2Obj.transform.localPosition = new Vector3 (8.5f, 1f, 7.3f);
		box2Obj.transform.rotation = Quaternion.Euler (new Vector3 (0, 10f, 0));
	}

	/***********************/
	/* 表示している要塞を削除する
	/***********************/
	public void DeleteFort(){
		
		// 要塞が配置されている場合 -> 削除する
		if (fortObj != null) {
			// Destroy takes effect at the end of the frame, so the old fort is still present while
			// DispFort creates the new one. The field is not cleared, but Unity's null check
			// reports a destroyed object as null afterwards.
			Destroy (fortObj);
		}

		// ボックスが配置されている場合 -> 削除する
		if (box1Obj != null) {
			Destroy (box1Obj);
		}
		if (box2Obj != null) {
			Destroy (box2Obj);
		}

		// 見張塔を削除する
		// 見張塔オブジェクトを全て取得
		GameObject[] fortGuardObj = GameObject.FindGameObjectsWithTag("FortGuard");
		
		for(int i = 0 ; i < fortGuardObj.Length ; ++i){
			Destroy(fortGuardObj [i]);
		}
	}
}
