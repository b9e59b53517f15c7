/*
 * Drops a pooled enemy from above under gravity and shows a separate shadow at ground height while
 * it falls. On landing it pins the enemy at y = 1, swaps to its built-in shadow, calls the health
 * component's landing routine and starts it moving. OnSpawned resets the inherited movement flags,
 * turns gravity on and creates the falling shadow. FixedUpdate runs the base update and tracks the
 * shadow until the drop ends. If the enemy landed beyond x = ±6, it first slides inward by 0.03
 * per physics step, and normal movement starts only once it is back inside that range.
 */
using UnityEngine;

public class EnemyZombieLongMini : Enemy
{
    //=== Public変数 =========================================
    public GameObject m_SplitShadowPrefab;
    public GameObject m_ShadowObj;

    //=== プライベート変数===
    private GameObject m_SplitShadowObj;
    private bool m_OnSplit;

    /// <summary>
    /// These two are set on landing left of x = -6 or right of x = 6. Each one walks the enemy back
    /// toward the centre before normal movement begins.
    /// </summary>
    private bool m_OnAfterLandMoveLeft;
    private bool m_OnAfterLandMoveRight;
    //==================================================
    #region スポーン時の処理
    protected override void OnSpawned()
    {
        transform.tag = "Enemy";
        // A landing turns gravity off, so it is turned back on at every spawn of a pooled
        // instance.
        gameObject.GetComponent<Rigidbody>().useGravity = true;
        // PathologicalGames用
        m_OnDead = false;
        m_OnMoveRight = false;
        m_OnMoveLeft = false;
        m_OnMove = false;
        m_OnArrivalBoader = false;
        m_OnAfterLandMoveLeft = false;
        m_OnAfterLandMoveRight = false;

        // 影のプレハブ生成
        m_ShadowObj.SetActive(false);
        Vector3 shadowpos = this.SetShadowPos();
        // A new shadow object is created at each spawn and destroyed on landing, so it exists only
        // while m_OnSplit is true.
        m_SplitShadowObj = GameObject.Instantiate(m_SplitShadowPrefab, shadowpos, Quaternion.Euler(90, 0, 0)) as GameObject;

        m_OnSplit = true;
    }
    #endregion

    #region 影の座標位置の取得
    /// <summary>
    /// 影の座標位置を奇瓶差して返す
    /// </summary>
    /// <returns></returns>
    private Vector3 SetShadowPos()
    {
        // The shadow is shifted slightly toward -x and -z and flattened to ground height 1.0. For
        // example, an enemy at (2, 5, 8) gives (1.85, 1.0, 7.9).
        Vector3 shadowpos = this.gameObject.transform.position;
        shadowpos.x -= 0.15f;
        shadowpos.y = 1.0f;
        shadowpos.z -= 0.1f;

        return shadowpos;
    }
    #endregion

    #region 物理演算
    protected override void FixedUpdate()
    {
        base.FixedUpdate();
        if (m_OnSplit)  // 落下中か
        {
            Vector3 shadowpos = this.SetShadowPos();
            m_SplitShadowObj.transform.localPosition = shadowpos;   // 影の位置固定

            // The fall ends at the first physics step where local y is at or below 1.0, so the
            // body can dip slightly below 1 before the snap that follows.
            if (this.transform.localPosition.y <= 1.0f)
            {
                m_OnSplit = false;  // 落下終了（縦）
                gameObject.GetComponent<Rigidbody>().useGravity = false;    // 重力処理OFF
                // Velocity is cleared as well, because turning gravity off alone would let the
                // body keep its falling speed.
                gameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;   // 加速度を0にする

                // 座標を正しく補正する
                Vector3 pos = this.transform.localPosition;
                pos.y = 1.0f;
                gameObject.transform.localPosition = pos;

                // 影の削除
                GameObject.Destroy(m_SplitShadowObj);
                m_ShadowObj.SetActive(true);

                // ランディングの処理
                gameObject.GetComponent<EnemyHealthZombieLongMini>().LandingProc();

                // Landing at x = -7.5 sets the rightward slide, which needs 50 steps of 0.03 to
                // reach -6.
                if (gameObject.transform.localPosition.x < -6.0f)
                {   // 着地した場所から右側方向に
                    m_OnAfterLandMoveRight = true;
                }
                else if (gameObject.transform.localPosition.x > 6.0f)
                {   // 着地した場所から左側方向に
                    m_OnAfterLandMoveLeft = true;
                }
                else
                {
                    // 通常移動開始
                    m_OnMove = true;
                }
            }
        }

        // 着地後の右移動
        if (m_OnAfterLandMoveRight)
        {
            // m_Pos is an inherited field reused here as scratch space for the new position.
            m_Pos = transform.localPosition;
            m_Pos.x += 0.03f;
            transform.localPosition = m_Pos;

            // Normal movement starts on the first step at or past -6, so the enemy can end up to
            // 0.03 inside that edge.
            if (gameObject.transform.localPosition.x >= -6.0f)
            {   // 着地した場所から右側方向に
                m_OnAfterLandMoveRight = false;
                m_OnMove = true;
            }
        }

        // 着地後の左移動
        if (m_OnAfterLandMoveLeft)
        {
            m_Pos = transform.localPosition;
            m_Pos.x -= 0.03f;
            transform.localPosition = m_Pos;

            if (gameObject.transform.localPosition.x <= 6.0f)
            {   // 着地した場所から左側方向に
                m_OnAfterLandMoveLeft = false;
                m_OnMove = true;
            }
        }
    }
    #endregion
}
