/*
 * Raises a box out of the ground to y = 0.5 and, when it is broken, replaces it with a smoke
 * effect and five pooled bullet boxes flung upward. OnSpawned records the buried and surface
 * positions. Update interpolates between them at 1.7 times real time and, once the rise is done,
 * changes the tag from BreakItemBox to ItemBox. TakeDamage spawns the smoke and the boxes, and
 * pushes each box with its own random force. It then sets the tag back to BreakItemBox and
 * despawns this box into the Enemy pool.
 */
using UnityEngine;

public class TreasureBox : MonoBehaviour
{
    //＝＝プライベートメンバ＝＝＝＝＝＝＝＝＝＝
    private Vector3 m_FromPos;  // 地中
    private Vector3 m_ToPos;    // 地上
    private bool m_OnEmerge;    // 出現中か
    private float m_Timer;      // タイマー

    #region スポーン時の処理
    /// <summary>
    /// スポーン時に処理される
    /// </summary>
    void OnSpawned()
    {
        // The box carries the ItemBox tag only after it has fully emerged; until then it keeps
        // this tag.
        transform.tag = "BreakItemBox";

        m_FromPos = gameObject.transform.localPosition;
        // Only the height changes during the rise; x and z stay where the box was spawned.
        m_ToPos = new Vector3(m_FromPos.x,0.5f,m_FromPos.z);    // yの目標座標は０．５
        m_Timer = 0;

        m_OnEmerge = true;
    }
    #endregion

    #region 更新時の処理
    // Update is called once per frame
    void Update()
    {
        if (m_OnEmerge)
        {
            // At 1.7 times deltaTime, the rise takes about 0.59 seconds (1 / 1.7).
            m_Timer += Time.deltaTime * 1.7f;
            if (m_Timer < 1)
            {
                gameObject.transform.localPosition = Vector3.Lerp(m_FromPos, m_ToPos, m_Timer);
            }
            else
            {
                m_OnEmerge = false;
                transform.tag = "ItemBox";
            }
        }
    }
    #endregion

    #region 箱が壊れる時の処理
    /// <summary>
    /// 箱が壊れる時の処理
    /// </summary>
    /// <param name="_amount"></param>
    void TakeDamage(float _amount)
    {
        // 煙生成
        Vector3 smokePos = this.transform.position;
        // The smoke appears 2 units above the box and 2 units toward -z.
        smokePos.y += 2;
        smokePos.z -= 2;
        var smokePrefab = PathologicalGames.PoolManager.Pools["Effect"].prefabs["FX_BreakTreasureBox"];
        var th = PathologicalGames.PoolManager.Pools["Effect"].Spawn(smokePrefab, smokePos, Quaternion.identity);

        // 弾箱を飛ばす
        Vector3 pos = this.transform.localPosition;
        // The bullet boxes start at height 1.1, and TreasureBulletBox lets them fall under gravity
        // until they settle at 1.0.
        pos.y = 1.1f;
        var bBoxPrefab = PathologicalGames.PoolManager.Pools["Enemy"].prefabs["treasureBulletBox"];
        var bBoxObjT = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(bBoxPrefab, pos, Quaternion.Euler(0, 180, 0));
        var bBoxObjT2 = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(bBoxPrefab, pos, Quaternion.Euler(0, 180, 0));
        var bBoxObjT3 = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(bBoxPrefab, pos, Quaternion.Euler(0, 180, 0));
        var bBoxObjT4 = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(bBoxPrefab, pos, Quaternion.Euler(0, 180, 0));
        var bBoxObjT5 = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(bBoxPrefab, pos, Quaternion.Euler(0, 180, 0));

        // Each SetBoxPos call draws new random values, so the five boxes scatter in different
        // directions.
        bBoxObjT.GetComponent<Rigidbody>().AddForce(SetBoxPos());
        bBoxObjT2.GetComponent<Rigidbody>().AddForce(SetBoxPos());
        bBoxObjT3.GetComponent<Rigidbody>().AddForce(SetBoxPos());
        bBoxObjT4.GetComponent<Rigidbody>().AddForce(SetBoxPos());
        bBoxObjT5.GetComponent<Rigidbody>().AddForce(SetBoxPos());

        transform.tag = "BreakItemBox";

        // 箱を消す
        PathologicalGames.PoolManager.Pools["Enemy"].Despawn(this.transform);
    }

    /// <summary>
    /// 箱の発射角度などを設定する
    /// </summary>
    /// <returns></returns>
    private Vector3 SetBoxPos()
    {
        // For example, x = 80 and z = -50 give a force of (80, 400, -50), which is mostly upward
        // with some sideways spread.
        float x = Random.Range(-160f, 160f);    // X軸方向はランダム
        float z = Random.Range(-100f, 100);     // Z軸方向はランダム
        return new Vector3(x, 400, z);    // X軸方向左右に上空に飛ぶ
    }
    #endregion
}
