/*
 * A thrown enemy projectile that moves along z at m_BulletSpeed, which defaults to -10. On
 * touching an object tagged Enemy, it deals 1000 damage through that object's EnemyHealth
 * component. It also stores an object reference handed over by its thrower, which
 * GetBlueZombieInfo returns.
 */
using UnityEngine;

public class ThrowSpear : EnemyBullet
{
    //＝＝public変数＝＝＝＝＝＝＝＝
    public float m_BulletSpeed = -10;

    //＝＝プライベート変数＝＝＝＝＝
    private GameObject m_blueZombieInfoObj;

    #region 準備処理
    protected override void OnSpawned()
    {
        base.OnSpawned();
        gameObject.GetComponent<Rigidbody>().velocity = Vector3.forward * m_BulletSpeed;
    }
    #endregion

    #region 当たり判定
    protected override void OnTriggerEnter(Collider other)
    {
        // The base trigger handling runs first, so its effects on contact happen before the damage
        // below.
        base.OnTriggerEnter(other);
        if (other.gameObject.tag == "Enemy")
        {
            // 相手にダメージ処理
            var enemyInfo = other.GetComponent<EnemyHealth>();
            enemyInfo.TakeDamage(1000);
        }
    }
    #endregion

    #region ゾンビ青情報
    public void SetBlueZombieInfo(GameObject _obj)
    {
        m_blueZombieInfoObj = _obj;
    }

    /// <summary>
    /// m_zombieBlueObjを返す
    /// </summary>
    /// <returns></returns>
    public GameObject GetBlueZombieInfo()
    {
        var blueObj = m_blueZombieInfoObj;
        return blueObj;
    }
    #endregion
}
