/*
 * Drops a bullet box under gravity, showing a separate shadow at ground height while it falls. It
 * then settles the box at y = 1 and turns on the inherited rotation and damage flags. OnSpawned
 * hides the built-in shadow, turns both flags off and creates the falling shadow. Update runs the
 * base update and keeps the falling shadow under the box. When y reaches 1 or below, it stops the
 * body, snaps the height, destroys the falling shadow and shows the built-in one again.
 */
using UnityEngine;

public class TreasureBulletBox : BulletBox 
{
    //＝＝public変数＝＝＝＝＝＝＝＝
    public GameObject m_SplitShadowPrefab;
    public GameObject m_ShadowObj;

    //＝＝プライベート変数＝＝＝＝＝
    private GameObject m_SplitShadowObj;

    private bool m_OnSplit;

    #region スポーン時の処理
    protected override void OnSpawned()
    {
        transform.tag = "ItemBox";
        m_OnRotate = false;
        m_OnDamage = false;
        // Gravity is turned back on at every spawn because landing turns it off.
        gameObject.GetComponent<Rigidbody>().useGravity = true;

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
        // For example, a box at (1, 4, 2) gives a shadow at (0.85, 1.0, 1.9).
        Vector3 shadowpos = this.gameObject.transform.position;
        shadowpos.x -= 0.15f;
        shadowpos.y = 1.0f;
        shadowpos.z -= 0.1f;

        return shadowpos;
    }
    #endregion

    #region 更新時の処理
    protected override void Update()
    {
        base.Update();

        if (m_OnSplit)  // 落下中か
        {
            Vector3 shadowpos = this.SetShadowPos();
            m_SplitShadowObj.transform.localPosition = shadowpos;   // 影の位置固定

            if (this.transform.localPosition.y <= 1.0f)
            {

                m_OnSplit = false;  // 落下終了（縦）
                gameObject.GetComponent<Rigidbody>().useGravity = false;    // 重力処理OFF
                // Zeroing velocity also cancels the sideways motion from the random force that
                // TreasureBox applies.
                gameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;   // 加速度を0にする

                // 座標を正しく補正する
                Vector3 pos = this.transform.localPosition;
                pos.y = 1.0f;
                gameObject.transform.localPosition = pos;

                // 落下後の処理
                GameObject.Destroy(m_SplitShadowObj);
                m_ShadowObj.SetActive(true);
                // Rotation and damage stay off for the whole fall and turn on only once the box
                // has landed.
                m_OnRotate = true;
                m_OnDamage = true;
            }
        }
    }
    #endregion
}
