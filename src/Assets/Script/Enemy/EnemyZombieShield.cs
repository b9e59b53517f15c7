/*
 * Gives an enemy a shield attached to its left arm and pauses it for one second each time the
 * shield is hit. ShieldDamage stops movement and starts the pause timer. It plays the block
 * animation, or destroys the shield when the passed health is zero or less. FixedUpdate counts the
 * timer after the base update and resumes walking after 1.0 seconds. It restarts the walk
 * animation only if the border has not been reached. DeathDamage cancels the pause.
 */
using UnityEngine;

public class EnemyZombieShield : Enemy
{
    //=== publicメンバ ===================================
    public GameObject shieldPrefab;
    public Transform leftArmTransform;
    //====================================================

    //=== privateメンバ ==================================
    private GameObject shieldObj;

    private bool onShield;
    private float shieldTimer;
    //====================================================

    #region スポーン時の処理
    protected override void OnSpawned()
    {
        base.OnSpawned();
        gameObject.GetComponent<Animation>().Play("Walk");
        onShield = false;
        // The shield is built only when none exists, so pooled respawns reuse it. After Destroy,
        // Unity's null comparison reports the reference as null, so the next spawn builds a new
        // one.
        if (shieldObj == null) {
        shieldObj = GameObject.Instantiate(shieldPrefab) as GameObject;
        shieldObj.transform.parent = leftArmTransform;
        shieldObj.transform.localPosition = new Vector3(-0.092f,0.03f,0.12f);       
        shieldObj.transform.localRotation = Quaternion.Euler(0,-90,90);
        }
    }
    #endregion

    #region 物理演算
    protected override void FixedUpdate()
    {
        base.FixedUpdate();
        if (onShield)
        {
            // In Unity, Time.deltaTime inside FixedUpdate returns the fixed step length, so the
            // 1.0 threshold is in seconds.
            shieldTimer += Time.deltaTime;

            if (shieldTimer >= 1.0f)
            {
                onShield = false;
                m_OnMove = true;
                if (!m_OnArrivalBoader)
                {
                    gameObject.GetComponent<Animation>().Play("Walk");
                }
            }
        }
    }
    #endregion

    #region ダメージを受けた時の処理
    public void ShieldDamage(float _shieldHealth)
    {
        m_OnMove = false;
        if (_shieldHealth <= 0)
        {
            gameObject.GetComponent<Animation>().Stop();

            // 盾を破壊する
            Destroy(shieldObj);
        }
        else
        {
            gameObject.GetComponent<Animation>().Play("ShieldOn");
        }

        // Every hit restarts the full one-second pause, even one that arrives during a pause
        // already running.
        shieldTimer = 0;
        onShield = true;
    }

    public void DeathDamage()
    {
        onShield = false;
    }
    #endregion
}
