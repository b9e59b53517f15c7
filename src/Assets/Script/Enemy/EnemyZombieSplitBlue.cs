/*
 * Slides a newly spawned enemy 3 units to the right over half a second, capped at x = 6, then
 * switches on normal movement. On its first spawn it also attaches a shield prefab in front of
 * itself. OnSpawned records the start and end points, and FixedUpdate advances the interpolation
 * after the base update.
 */
using UnityEngine;

public class EnemyZombieSplitBlue : Enemy
{
    //=== publicメンバ ===================================
    public GameObject m_ShieldPrefab;
    //====================================================

    //=== privateメンバ ==================================
    private GameObject m_ShieldObj;

    private Vector3 m_FromPos;
    private Vector3 m_ToPos;
    private bool m_OnSplitMove;
    private float m_Timer;
    //====================================================

    #region スポーン時の処理
    protected override void OnSpawned()
    {
        base.OnSpawned();

        // 盾プレハブ生成
        if (m_ShieldObj == null) {
        m_ShieldObj = GameObject.Instantiate(m_ShieldPrefab) as GameObject;
        m_ShieldObj.transform.parent = this.transform;
        m_ShieldObj.transform.localPosition = new Vector3(0, 0.2f, 0.8f);
        m_ShieldObj.transform.localRotation = Quaternion.identity;
        }


        // 移動開始位置と終了位置のセット
        m_OnMove = false;
        m_OnSplitMove = false;
        m_FromPos = this.transform.position;
        m_ToPos = m_FromPos;
        // Spawning at x = 4.5 gives a target of 7.5, which is clamped to 6.
        m_ToPos.x += 3.0f;
        if (m_ToPos.x > 6.0f)
        {
            m_ToPos.x = 6.0f;
        }
        m_Timer = 0.0f;
        m_OnSplitMove = true;
    }
    #endregion

    #region 物理演算
    protected override void FixedUpdate()
    {
        base.FixedUpdate();
        if (m_OnSplitMove)
        {
            // Doubling deltaTime makes the timer reach 1 after 0.5 seconds.
            m_Timer += Time.deltaTime * 2.0f;       // ２倍の速度で動く

            if (m_Timer >= 1.0f)
            {
                m_OnSplitMove = false;
                // Snapping to m_ToPos covers the step where the timer passes 1, which Lerp would
                // clamp anyway.
                this.transform.position = m_ToPos;
                m_OnMove = true;
            }
            else
            {
                this.transform.position = Vector3.Lerp(m_FromPos,m_ToPos,m_Timer);
            }
        }
    }
    #endregion
}
