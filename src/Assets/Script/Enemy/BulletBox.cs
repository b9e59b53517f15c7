/*
 * Spinning pickup box in the "Enemy" pool that turns bullet hits into bingo bullets. OnSpawned
 * retags it ItemBox and sets the flags that Update and TakeDamage check. A hit that passes the
 * m_OnDamage check, or a call to DestroyBulletBox, adds one to ApplicationController.bingoBullet,
 * saves it at once, plays an effect and despawns the box.
 */
using UnityEngine;
using PathologicalGames;

public class BulletBox : MonoBehaviour
{
	//＝＝プロテクテッド変数＝＝＝＝
	protected bool m_OnRotate;  // 回転中
	protected bool m_OnDamage;  // 弾を当てて取れる

	// 回転速度（度/秒）
	private const float ROTATE_SPEED = 90f;

	#region スポーン時の処理
	protected virtual void OnSpawned()
	{
		transform.tag = "ItemBox";
		m_OnRotate = true;
		m_OnDamage = true;
	}
	#endregion

	#region 更新時の処理
	protected virtual void Update()
	{
		if (m_OnRotate)
		{
			// Turns at 90 degrees per second scaled by frame time; e.g. a 1/60 s frame turns 1.5
			// degrees.
			transform.Rotate(0, ROTATE_SPEED * Time.deltaTime, 0);
		}
	}
	#endregion

	#region 箱を取る
	/// <summary>
	/// 弾が当たった：ビンゴの弾を1発もらう
	/// </summary>
	void TakeDamage(float _amount)
	{
		if (!m_OnDamage)
			return;

		GetBingoBullet();
	}

	/// <summary>
	/// クリア・ゲームオーバー時に残っている箱（GameplayController.GetRemainItemBox）：これもビンゴの弾をもらう
	/// </summary>
	void DestroyBulletBox()
	{
		GetBingoBullet();
	}

	/// <summary>
	/// ビンゴの弾+1（保存）、エフェクト、箱を消す
	/// </summary>
	private void GetBingoBullet()
	{
		ApplicationController.bingoBullet += 1;
		PlayerPrefs.SetInt(Const.PlayerPrefsKey.BingoBullet, ApplicationController.bingoBullet);
		PlayerPrefs.Save();

		var effectPrefab = PoolManager.Pools["Effect"].prefabs["FX_GetBingoBullet"];
		PoolManager.Pools["Effect"].Spawn(effectPrefab, transform.position, Quaternion.identity);

		PoolManager.Pools["Enemy"].Despawn(transform);
	}
	#endregion
}
