/*
 * Base component for character models on the selection screen. Start applies a lock look through
 * the virtual SetLockMaterial when the character's level is 0. It also saves the starting rotation
 * so StopTurnCharacter can restore it after StartTurnCharacter spins the model.
 */
using UnityEngine;

public class SelectPlayer : MonoBehaviour
{
	public int playerNo;					// プレイヤー番号
	public Material lockMaterial;			// マテリアル

	private bool onTurn = false;			// 回転するか
	private Quaternion startRotation;		// 回転開始位置

	/******************************************/
	/* 初期化
	/******************************************/
	void Start ()
	{
		// アプリケーションで未アンロック状態の場合、マテリアルを変更
		if (ApplicationController.playerLevel [playerNo - 1] == 0) {
			SetLockMaterial ();
		}

		// 回転位置初期化
		startRotation = gameObject.transform.rotation;
	}

	/******************************************/
	/* マテリアルを変更（継承先で実装）
	/******************************************/
	protected virtual void SetLockMaterial(){

	}
	/******************************************/
	/* 更新（継承先でオーバーライド）
	/******************************************/
	protected virtual void Update ()
	{
		// 回転状態の場合は回転させる
		if (onTurn) {
			// Turns 36 degrees per second about y, so a full turn takes 10 seconds at any frame
			// rate.
			gameObject.transform.Rotate (new Vector3 (0, 1, 0) * (Time.deltaTime * 36.0f));
		}
	}

	/******************/
	/* キャラクター回転
	/* ****************/
	public void StartTurnCharacter()
	{
		onTurn = true;
	}

	/******************/
	/* キャラクター回転
	/* ****************/
	public void StopTurnCharacter()
	{
		// 止める
		onTurn = false;

		// 初期位置に戻す
		gameObject.transform.rotation = startRotation;
	}
}
