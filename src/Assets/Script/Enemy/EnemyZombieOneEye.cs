/*
 * Moves an enemy horizontally toward the side opposite its spawn point, at a walk speed that can
 * be switched to a run speed. It removes the enemy when it leaves the x range [-10, 10] or reaches
 * the border. OnSpawned picks the sign of the walk step from the spawn side, and StartMoveRun does
 * the same for the run step. FixedUpdate applies whichever steps are flagged and does not call the
 * base update. ArrivalBoader, DeadEnemy and StopMove clear both flags; only ArrivalBoader and
 * leaving the range message the GameController object and despawn the instance.
 */
using UnityEngine;

public class EnemyZombieOneEye : Enemy
{
    //=== Public変数 =========================================
    public float m_MoveRunValue;

    //=== プライベート変数===
    private bool m_OnMoveRun;
    /// <summary>
    /// These are signed per-step x changes that are subtracted from x, so a positive value moves
    /// the enemy left.
    /// </summary>
    private float m_ProcMoveValue;
    private float m_ProcMoveRunValue;
    //==================================================
    #region スポーン時の処理
    /// <summary>
    /// 出現時の処理
    /// </summary>
    protected override void OnSpawned()
    {
        transform.tag = "Enemy";
        // PathologicalGames用
        m_OnDead = false;
        m_OnMoveRight = false;
        m_OnMoveLeft = false;
        m_OnMoveRun = false;
        m_OnArrivalBoader = false;
        gameObject.GetComponent<Animation>().Play("SlideWalk");

        // 移動方向に合わせて移動量を決定する
        if (gameObject.transform.position.x > 0)
        {   // 右から左に
            // At x = 8 with m_MoveValue 0.05, the value stays positive and x goes to 7.95 after
            // one step.
            m_ProcMoveValue = m_MoveValue;
        }
        else
        {   // 左から右です
            m_ProcMoveValue = m_MoveValue * -1;
        }

        m_OnMove = true;
    }
    #endregion

    #region 物理演算
    /// <summary>
    /// 物理演算
    /// </summary>
    protected override void FixedUpdate()
    {
        // The walk and run blocks are independent, so if both flags are set, both steps are
        // applied in one physics step.
        if (m_OnMove && !m_OnArrivalBoader)
        {
            m_Pos = transform.position;
            this.MoveActionProc();
        }
        if (m_OnMoveRun && !m_OnArrivalBoader)
        {
            m_Pos = transform.position;
            this.MoveRunActionProc();
        }
        // This bound is checked every step, including while the enemy is stopped or dead.
        if (gameObject.transform.position.x > 10 || gameObject.transform.position.x < -10)
        {   // 範囲外に外れたら，画面外に消えただけ系の移動を行っているザコ達
            GameObject.FindWithTag("GameController").SendMessage("RunawayEnemy");
            PathologicalGames.PoolManager.Pools["Enemy"].Despawn(this.transform);
        }
    }
    /// <summary>
    /// x軸方向への移動処理
    /// </summary>
    protected override void MoveActionProc()
    {
        m_Pos.x -= m_ProcMoveValue;
        transform.position = m_Pos;
    }
    /// <summary>
    /// ダッシュ時の移動処理
    /// </summary>
    private void MoveRunActionProc()
    {
        m_Pos.x -= m_ProcMoveRunValue;
        transform.position = m_Pos;
    }
    #endregion

    #region プレイヤー陣地到着処理
    /// <summary>
    /// 敵プレイヤーの陣地に到着
    /// </summary>
    protected override void ArrivalBoader()
    {
        m_OnMove = false;
        m_OnMoveRun = false;

        transform.tag = "DeadEnemy";
        gameObject.GetComponent<Animation>().Stop();

        // The arrival position is passed as the argument to DamageFortProc on the GameController
        // object.
        GameObject.FindWithTag("GameController").SendMessage("DamageFortProc",transform.position);

        PathologicalGames.PoolManager.Pools["Enemy"].Despawn(this.transform);
    }
    #endregion

    #region 敵の死亡処理
    /// <summary>
    /// 敵がプレイヤーに倒された時に呼ばれる処理
    /// </summary>
    public override void DeadEnemy()
    {
        m_OnDead = true;
        m_OnMove = false;
        m_OnMoveRun = false;
        gameObject.GetComponent<Animation>().Stop();
    }
    #endregion

    #region 移動停止
    /// <summary>
    /// This stops both walk and run without stopping the animation or changing the tag.
    /// </summary>
    public void StopMove()
    {
        m_OnMove = false;
        m_OnMoveRun = false;
    }
    #endregion

    #region ダッシュ開始
    /// <summary>
    /// The direction comes from the current x, not from the spawn side. For example, at x = 3 the
    /// run value stays positive and x decreases.
    /// </summary>
    public void StartMoveRun()
    {
        // 移動方向に合わせて移動量を決定する
        if (gameObject.transform.position.x > 0)
        {   // 右から左に
            m_ProcMoveRunValue = m_MoveRunValue;
        }
        else
        {   // 左から右です
            m_ProcMoveRunValue = m_MoveRunValue * -1;
        }

        gameObject.GetComponent<Animation>().Play("Run");
        // m_OnMove is left unchanged here, so the walk step keeps applying alongside the run step
        // unless something clears it.
        m_OnMoveRun = true;
    }
    #endregion
}
