/*
 * Makes an enemy stop, jump, and sometimes fire a projectile, then resume walking once the jump
 * animation ends. JumpProc halts movement, fires only when local z is above 17, sets the health
 * component's jump flag and plays the jump. It then starts a coroutine that checks every 0.5
 * seconds whether the jump animation is still playing. When the animation has stopped, the
 * coroutine restores the walk animation, movement and the cleared flag.
 */
using UnityEngine;
using System.Collections;

public class EnemyZombieUsagi : Enemy
{
    //=== Public変数 =========================================
    public float m_BulletSpeed;

    //==================================================
    #region スポーン時の処理
    protected override void OnSpawned()
    {
        base.OnSpawned();
        gameObject.GetComponent<Animation>().Play("Walk");
    }
    #endregion

    #region 飛.ぶ
    /// <summary>
    /// 飛ぶ処理
    /// </summary>
    public void JumpProc()
    {
        // 停止
        m_OnMove = false;
        

        // A jump at z = 18 fires; one at exactly z = 17 does not.
        if (gameObject.transform.localPosition.z > 17.0f)
        {// 一定距離進んだら、丸坊主石を発射
            ShotBullet();
        }
        //盾を生成する郡の無敵防御フラグを建てる
        gameObject.GetComponent<EnemyHealthZombieUsagi>().SetOnJump(true);
        // 飛ぶ
        gameObject.GetComponent<Animation>().Play("Jump");
        // 飛び終わるまで待つ
        StartCoroutine("JumpAnimationEndCheck");
    }
    #endregion

    #region 丸坊主石を発射
    /// <summary>
    /// 丸坊主石を発射
    /// </summary>
    private void ShotBullet()
    {
        EnemyShotBullet bullet = new EnemyShotBullet();
        // The shot starts at the enemy's world position and uses the speed set in m_BulletSpeed.
        bullet.Shot(gameObject.transform.position, m_BulletSpeed);
    }
    #endregion

    #region ジャンプ終了まで待つ
    IEnumerator JumpAnimationEndCheck()
    {
        while (true)
        {
            // Because the check runs every 0.5 seconds, the enemy can stay halted for up to half a
            // second after the jump ends.
            yield return new WaitForSeconds(0.5f);

            if (!this.GetComponent<Animation>().IsPlaying("Jump"))
            {
                this.gameObject.GetComponent<Animation>().Play("Walk");
                m_OnMove = true;
                
                //盾を生成する郡の無敵防御フラグを下ろす
                gameObject.GetComponent<EnemyHealthZombieUsagi>().SetOnJump(false);
                break;
            }
        }
    }
    #endregion
}
