/*
 * Raises a spawned enemy from its spawn height to ground level y = 1 over one second, with a dust
 * effect at the surface, then starts its walk. OnSpawned records the start and end points and
 * spawns the effect from the Effect pool. FixedUpdate runs the base update and interpolates by
 * elapsed time. After one second it snaps to the end point, plays the walk animation and turns
 * movement on.
 */
using UnityEngine;

public class EnemyZombieSummon : Enemy
{
    //=== privateメンバ ==================================
    private Vector3 m_FromPos;
    private Vector3 m_ToPos;
    private bool m_OnEmergeFromGround;
    private float m_Timer;
    //====================================================

    #region スポーン時の処理
    protected override void OnSpawned()
    {
        base.OnSpawned();
        // 移動開始位置と終了位置のセット
        m_OnMove = false;
        m_OnEmergeFromGround = false;
        m_FromPos = this.transform.position;
        m_ToPos = m_FromPos;
        m_ToPos.y = 1.0f;
        m_Timer = 0.0f;
        m_OnEmergeFromGround = true;

        // パーティクル生成
        Vector3 zetumeiPos = m_ToPos;
        // The effect is placed at the surface point, moved one unit toward -z.
        zetumeiPos.z -= 1;
        var fxObj = PathologicalGames.PoolManager.Pools["Effect"].prefabs["FX_SpawnFugitiveDust"];
        PathologicalGames.PoolManager.Pools["Effect"].Spawn(fxObj, zetumeiPos, Quaternion.identity);
    }
    #endregion

    #region 物理演算
    /// <summary>
    /// 物理演算
    /// </summary>
    protected override void FixedUpdate()
    {
        base.FixedUpdate();
        if (m_OnEmergeFromGround)
        {
            m_Timer += Time.deltaTime;

            // With a 0.02 second physics step, the enemy is a fifth of the way up after 10 steps
            // and finishes after 50.
            if (m_Timer >= 1.0f)
            {
                // 地面からでてきました
                m_OnEmergeFromGround = false;
                this.transform.position = m_ToPos;  // 地上の指定位置に移動
                this.gameObject.GetComponent<Animation>().Play("Walk");
                m_OnMove = true;                    // 歩き開始
            }
            else
            {
                // Lerp
                this.transform.position = Vector3.Lerp(m_FromPos, m_ToPos, m_Timer);
            }
        }
    }
    #endregion
}
