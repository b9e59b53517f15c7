/*
 * Spawns the 3D model of the chosen character for display. DispPlayer maps an index to one of ten
 * player prefabs, places it at x 0, y 1 with a depth set per character, and resets its rotation.
 * Index 3 also spawns one or two archer dogs behind the player, depending on the level stored in
 * ApplicationController. No references to the spawned objects are kept, so removing them is left
 * to other code.
 */
using UnityEngine;

public class SelectGamePlayCharacter : MonoBehaviour 
{
	public GameObject player1Prefab;		// プレイヤー１
	public GameObject player2Prefab;		// プレイヤー２
	public GameObject player3Prefab;		// プレイヤー３
	public GameObject player4Prefab;		// プレイヤー４
	public GameObject player5Prefab;		// プレイヤー５
	public GameObject player6Prefab;		// プレイヤー６
	public GameObject player7Prefab;		// プレイヤー７
	public GameObject player8Prefab;		// プレイヤー８
	public GameObject player9Prefab;		// プレイヤー９
	public GameObject player10Prefab;		// プレイヤー１０
	public GameObject archerDogPrefab;		// 弓矢犬
	public GameObject archerDog2Prefab;		// 弓矢犬２

	/*************************************/
	/* 所持しているキャラクターを表示する
	/*************************************/
	/// <param name="_player">キャラクター</param>
	public void DispPlayer(int _player){

		GameObject playerObject;

		// The index is zero-based: 0 selects player1Prefab. Any value above 8 or below 0 falls
		// through to player10Prefab.
		switch (_player) {
		case 0:	// プレイヤー１
			playerObject = (GameObject)Instantiate (player1Prefab);
			playerObject.transform.position = new Vector3 (0, 1f, 7.25f);
			break;
		case 1:	// プレイヤー２
			playerObject = (GameObject)Instantiate (player2Prefab);
			playerObject.transform.position = new Vector3 (0, 1f, 7.4f);
			break;
		case 2:	// プレイヤー３
			playerObject = (GameObject)Instantiate (player3Prefab);
			playerObject.transform.position = new Vector3 (0, 1f, 6.9f);
			break;
		case 3:	// プレイヤー４
			playerObject = (GameObject)Instantiate (player4Prefab);
			// Only this index spawns dogs. They are created separately and are not parented to
			// playerObject.
			playerObject.transform.position = new Vector3 (0, 1f, 7f);
			// 弓矢犬を配置
			DispArcherDog ();
			break;
		case 4:	// プレイヤー５
			playerObject = (GameObject)Instantiate (player5Prefab);
			playerObject.transform.position = new Vector3 (0, 1f, 6.9f);
			break;
		case 5:	// プレイヤー６
			playerObject = (GameObject)Instantiate (player6Prefab);
			playerObject.transform.position = new Vector3 (0, 1f, 6.8f);
			break;
		case 6:	// プレイヤー７
			playerObject = (GameObject)Instantiate (player7Prefab);
			playerObject.transform.position = new Vector3 (0, 1f, 7.2f);
			break;
		case 7:	// プレイヤー８
			playerObject = (GameObject)Instantiate (player8Prefab);
			playerObject.transform.position = new Vector3 (0, 1f, 6.8f);
			break;
		case 8:	// プレイヤー９
			playerObject = (GameObject)Instantiate (player9Prefab);
			playerObject.transform.position = new Vector3 (0, 1f, 6.9f);
			break;
		default:	// プレイヤー１０
			playerObject = (GameObject)Instantiate (player10Prefab);
			playerObject.transform.position = new Vector3 (0, 1f, 6.9f);
			break;
		}
		// Rotation is set after the switch, so every branch ends with the identity rotation
		// whatever the prefab's own rotation is.
		playerObject.transform.rotation = Quaternion.Euler (new Vector3 (0, 0, 0));
	}

	/*******************/
	/* 弓矢犬を表示
	/* *****************/
	private void DispArcherDog()
	{
		// レベルが３以上の時は、２匹
		if (ApplicationController.playerLevel [ApplicationController.selectPlayerNo] > 2) {
			Instantiate (archerDogPrefab, new Vector3 (-2f, 1f, 11f), Quaternion.identity);
			Instantiate (archerDog2Prefab, new Vector3 (2f, 1f, 11f), Quaternion.identity);
		} else {	// １匹
			Instantiate (archerDogPrefab, new Vector3 (0f, 1f, 11f), Quaternion.identity);
		}
	}
}
