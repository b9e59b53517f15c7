/*
 * Spawns a companion enemy from the pool at its own position, then slides itself 3 units left over
 * half a second, capped at x = -6. Later it throws the spear it carries. OnSpawned attaches the
 * spear if missing, picks a random throw delay of 3 to 4 seconds, spawns the companion and sets up
 * the slide. FixedUpdate runs the slide, arms the throw countdown during it, and calls ThrowSpear
 * when the delay has passed. ThrowSpear removes the held spear and fires a pooled projectile that
 * carries a reference to the companion. A coroutine then restores walking once the throw animation
 * has ended.
 */
using UnityEngine;
using System.Collections;

public class EnemyZombieSplitRed : Enemy
{
    //=== publicメンバ ===================================
    public GameObject m_SpearPrefab;
    public Transform m_RightArmTransform;
    //====================================================

    //=== privateメンバ ==================================
    private GameObject m_zombieBlueObj;
    private GameObject m_SpearObj;
    private Vector3 m_FromPos;
    private Vector3 m_ToPos;
    private bool m_OnSplitMove;
    private float m_Timer;

    /// <summary>
    /// m_OnThrow is set only during the slide and cleared when the spear is thrown, and OnSpawned
    /// resets it, so each spawn throws at most once.
    /// </summary>
    private bool m_OnThrow;
    private float m_ThrowTime;
    private float m_Throwtimer;
    //====================================================

    #region スポーン時の処理
    protected override void OnSpawned()
    {
        base.OnSpawned();
        gameObject.GetComponent<Animation>().Play("Walk");

        // After Destroy in ThrowSpear this reference compares equal to null, so the next spawn
        // from the pool builds a new spear.
        if (m_SpearObj == null)
        {
            m_SpearObj = GameObject.Instantiate(m_SpearPrefab) as GameObject;
            m_SpearObj.transform.parent = this.transform;
            m_SpearObj.transform.localPosition = new Vector3(0.85f,1.0f,0.2f);
            m_SpearObj.transform.localRotation = Quaternion.Euler(270, 0, 0);
        }

        // The float overload of Random.Range can return either end of the range.
        m_ThrowTime = Random.Range(3.0f, 4.0f);
        m_Throwtimer = 0.0f;
        m_OnThrow = false;

        // 移動開始位置と終了位置のセット
        m_OnMove = false;
        m_OnSplitMove = false;

        // ブルーゾンビ生成
        var blueEnemy = PathologicalGames.PoolManager.Pools["Enemy"].prefabs["zombieSplitBlue"];
        // The companion starts at this enemy's position; the blue type slides right by itself
        // while this one slides left.
        var zombieBlueTrans = PathologicalGames.PoolManager.Pools["Enemy"].Spawn(blueEnemy, this.transform.position, this.transform.rotation);
        m_zombieBlueObj = zombieBlueTrans.gameObject;


        m_FromPos = this.transform.position;
        m_ToPos = m_FromPos;
        // Spawning at x = -4 gives a target of -7, which is clamped to -6.
        m_ToPos.x -= 3.0f;
        if (m_ToPos.x < -6.0f)
        {
            m_ToPos.x = -6.0f;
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
            m_Timer += Time.deltaTime * 2.0f;       // ２倍の速度で動く

            if (m_Timer >= 1.0f)
            {
                m_OnSplitMove = false;
                this.transform.position = m_ToPos;
                m_OnMove = true;

            }
            else
            {
                this.transform.position = Vector3.Lerp(m_FromPos,m_ToPos,m_Timer);
                // The countdown starts on the first slide step and keeps running after the slide
                // ends. The 3 to 4 second delay is therefore measured from the start of the slide.
                m_OnThrow = true;
            }
        }

        if (m_OnThrow)
        {
            m_Throwtimer += Time.deltaTime;
            if (m_Throwtimer >= m_ThrowTime)
            {
                m_OnThrow = false;
                ThrowSpear();
            }
        }
    }
    #endregion

    #region 槍を投げる
    private void ThrowSpear()
    {
        // Movement stays off until the coroutine sees that the throw animation has finished.
        m_OnMove = false;
        gameObject.GetComponent<Animation>().Play("Throw");
        //--------------------------------------------------------
        // 右手の槍を消す
        Destroy(m_SpearObj);

        // 右手のTransformから位置をもらう
        Vector3 pos = m_RightArmTransform.transform.position;
        pos.y = 1.5f;   // 腕が下にあるので高さを補正しなくてはいけない

        // プールから槍を場を指定して召喚
        var bulletPrefab = PathologicalGames.PoolManager.Pools["Bullet"].prefabs["EnemyThrowSpear"];
        var spear = PathologicalGames.PoolManager.Pools["Bullet"].Spawn(bulletPrefab, pos, Quaternion.Euler(0, -180, 0));
        // The projectile keeps the companion object so that it can be read back through
        // GetBlueZombieInfo.
        spear.GetComponent<ThrowSpear>().SetBlueZombieInfo(m_zombieBlueObj);

        StartCoroutine("ThrowAnimationEndCheck");
    }
    #endregion

    #region 投げるアニメーションが終了するまで待つ。
    IEnumerator ThrowAnimationEndCheck()
    {
        while (true)
        {
            // The check runs every 0.5 seconds, so walking resumes up to half a second after the
            // animation stops.
            yield return new WaitForSeconds(0.5f);

            if (!this.GetComponent<Animation>().IsPlaying("Throw"))
            {
                this.gameObject.GetComponent<Animation>().Play("Walk");
                m_OnMove = true;
                
                break;
            }
        }
    }
    #endregion
}
