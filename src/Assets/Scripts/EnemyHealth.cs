/*
 * Tracks an enemy's life and runs its death. TakeDamage subtracts the damage, spawns a hit effect
 * and, once life reaches zero, calls OnDeath. OnDeath retags the object DeadEnemy, stops its Enemy
 * movement, reports score and coins to GameplayController, may fire a return bullet, and starts a
 * one-second blink. Update then despawns it to the "Enemy" pool, or to "Bullet" when the object
 * has no Enemy component.
 */
using UnityEngine;
using PathologicalGames;

public class EnemyHealth : MonoBehaviour
{
	// ライフ
	public float maxHealth = 1;
	// 倒した時のスコア
	public int score;
	// 倒した時のコイン
	public int coin;
	// ダメージエフェクト名（Effectプール）
	public string m_DamageEffectName;
	// 倒した時にプレイヤーへ撃ち返す弾の速度（0なら撃たない）
	public float m_BulletSpeed;
	// 点滅させるレンダラー
	public Renderer enemyRenderer;

	// プレイ中のライフ
	protected float playEnemyHealth;
	// 死亡
	protected bool onDead;
	// 死亡点滅中
	protected bool onDeadAnime;
	protected float timer;
	protected float nextTime;

	// スポーン時（PathologicalGames）
	protected virtual void OnSpawned ()
	{
		playEnemyHealth = maxHealth;
		// インフィニティモードはラウンドごとにライフ加算
		if (ApplicationController.levelInfinity == Const.LevelInfinity.SELECT) {
			// Added on every spawn from the current EnemyController.infiniteAddHealth, so a reused
			// pooled enemy picks up the present bonus.
			playEnemyHealth += EnemyController.infiniteAddHealth;
		}

		// 撃ち落とせる敵弾はタグを戻す（OnDeathでDeadEnemyになるため）
		if (IsPoolEnemy ()) {
			gameObject.transform.tag = "PoolEnemy";
		}

		onDead = false;
		onDeadAnime = false;
		timer = 0;
		nextTime = 0;
		enemyRenderer.enabled = true;
	}

	// 死亡点滅のあと消える
	protected virtual void Update ()
	{
		if (onDeadAnime) {
			timer += Time.deltaTime;
			// Flips visibility each time game time passes nextTime, which steps by a fixed 0.1.
			// That gives about ten flips before the one-second despawn, and one frame flips at
			// most once.
			if (timer > nextTime) {
				enemyRenderer.enabled = !enemyRenderer.enabled;
				nextTime += 0.1f;
			}
			if (timer >= 1) {
				onDeadAnime = false;
				PoolManager.Pools [IsPoolEnemy () ? "Bullet" : "Enemy"].Despawn (transform);
			}
		}
	}

	/// <summary>
	/// ダメージを受ける
	/// </summary>
	/// <returns>true = この一撃で貫通しない弾が止まる (this hit stops a non-piercing projectile)。
	/// 基底はこの一撃で倒した時だけtrue（既に倒れていればfalse）</returns>
	public virtual bool TakeDamage (float _amount)
	{
		if (onDead) {
			return false;
		}

		playEnemyHealth -= _amount;

		Transform effectPrefab = PoolManager.Pools ["Effect"].prefabs [m_DamageEffectName];
		PoolManager.Pools ["Effect"].Spawn (effectPrefab, transform.position, Quaternion.identity);
		// Uses <= 0 so overkill counts: life 1 hit for 3 leaves -2 and dies.
		if (playEnemyHealth <= 0) {
			// 敵死亡共通処理
			OnDeath ();
			return true;
		}

		return false;
	}

	// 敵死亡共通処理
	protected void OnDeath ()
	{
		onDead = true;
		gameObject.transform.tag = "DeadEnemy";

		Enemy enemy = gameObject.GetComponent<Enemy> ();
		if (enemy != null) {
			enemy.DeadEnemy ();
		}

		GameObject.FindWithTag ("GameController").GetComponent<GameplayController> ().AddScoreProc (score, coin, transform.position);

		ShotReturnBullet ();

		// 点滅開始
		timer = 0;
		nextTime = 0;
		onDeadAnime = true;
	}

	// 倒された時にプレイヤーへ弾を撃ち返す
	public virtual void ShotReturnBullet ()
	{
		if (m_BulletSpeed == 0 || GameObject.FindWithTag ("Player") == null)
			return;

		EnemyShotBullet shotBullet = new EnemyShotBullet ();
		shotBullet.Shot (transform.position, m_BulletSpeed);
	}

	// Enemyを持たない＝撃ち落とせる敵弾（タグPoolEnemy、"Bullet"プール）
	private bool IsPoolEnemy ()
	{
		return gameObject.GetComponent<Enemy> () == null;
	}
}
