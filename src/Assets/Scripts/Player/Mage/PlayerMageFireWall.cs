/*
 * Keeps a pooled fire wall alive for bulletLifeTime seconds and damages enemies that enter it.
 * m_Timer is reset on spawn and advanced in Update. Reaching the lifetime, or touching a helpman,
 * shows the smoke effect and despawns the wall. Item boxes are passed to the base handler.
 */
using PathologicalGames;
using UnityEngine;

public class PlayerMageFireWall : Bullet
{
    float m_Timer;

    protected override void OnSpawned()
    {
        // The reset is needed because pooled walls are reused; a stale timer would end a new wall
        // at once.
        m_Timer = 0.0f;
    }

    protected override void OnTriggerEnter(Collider other)
	{
        // Damage happens once per trigger entry, so an enemy standing inside takes no more damage
        // until it leaves and enters again.
        if (other.gameObject.tag == "Enemy" || other.gameObject.tag == "PoolEnemy")
        {
            HitBulletProc(other);
        }


        // ヘルプマンに当たった
        if (other.gameObject.tag == "Helpman")
        {
            HitHelpman(other);
        }

        // アイテムボックスに当たった
        if (other.gameObject.tag == "ItemBox")
        {
            HitItemBox(other);
        }
    }

    private void Update()
    {
        m_Timer += Time.deltaTime;

        // しばらくして消える
        if (m_Timer >= bulletLifeTime)
        {
            EffectFirewallSmoke();
            PoolManager.Pools["Bullet"].Despawn(transform);
        }
    }

    /// <summary>
    /// 敵に当たった際の処理
    /// </summary>
    protected override void HitBulletProc(Collider _other)
    {
        // The base handling runs first, and then bulletDamage is applied through the enemy's
        // EnemyHealth.
        base.HitBulletProc(_other);
        EnemyHealth enemyHealth = _other.GetComponent<EnemyHealth>();
        enemyHealth.TakeDamage(bulletDamage);
    }

    /// <summary>
    /// ヘルプマンに当たった際の処理
    /// </summary>
    protected override void HitHelpman(Collider _other)
    {
        // A helpman takes no damage here; touching one just removes the wall.
        EffectFirewallSmoke();
        PoolManager.Pools["Bullet"].Despawn(transform);
    }

    /// <summary>
    /// 消滅時にエフェクトが表示される
    /// </summary>
    void EffectFirewallSmoke()
    {
        var prefab = PoolManager.Pools["Effect"].prefabs["FX_Firewall_Smoke"];
        var instancePos = transform.position;
        // The smoke is lifted half a unit above the wall's position.
        instancePos.y += 0.5f;
        PoolManager.Pools["Effect"].Spawn(prefab, instancePos, transform.rotation);
    }
}
