/*
 * Automatic turret that, while play is on, sweeps left and right around its Y axis and every 1.5
 * seconds scans a 20-unit sphere for enemies inside an on-screen band, firing one pooled bullet at
 * the first one it finds. Outside code starts or stops it with SetOnPlay and chooses the sweep
 * direction with SetRightFortGuard. onShot is the shared gate: firing clears it, Update counts
 * bulletInterval seconds and sets it again, and while it is cleared the sweep pauses so the turret
 * keeps facing the target it just turned toward. Fire plays the shot animation, spawns smoke and a
 * bullet from the "Effect" and "Bullet" pools, and sets the bullet's velocity from
 * CalculatingBullet.
 */
using UnityEngine;

public class FortGuard : MonoBehaviour
{
    public float bulletSpeed;                   // 弾の飛ぶスピード.
    public float bulletInterval;                // 弾のインターバル.
    public Transform shotTransform;							// 座標.

    // プレイ中かどうかのフラグ.
    bool onPlay;

    /// <summary>
    /// Set only by SetRightFortGuard, and OnEnable clears it, so that call must come after each
    /// enable to get the right-hand sweep.
    /// </summary>
    bool onRightFortGuard;                      // 右砲台かどうかのフラグ.
    /// <summary>
    /// True while the turret is in the first half of its sweep, false while it swings back;
    /// SetOnPlay and OnEnable both restart it at true.
    /// </summary>
    bool onTurn;                                // ターンしているかどうかのフラグ.
    bool onShot;                                // 弾を撃てるかどうかのフラグ.
    Transform bulletinstance;                   // Boundに渡す弾のインスタンス.
    /// <summary>
    /// Neither OnEnable nor SetOnPlay resets this, so a partly counted cooldown carries over.
    /// </summary>
    float shotTimer;                            // 弾を撃つ間隔のカウント用.
    float searchTimer;                          // 敵を探す間隔のカウント用.

    void OnEnable ()
    {
        onPlay = false;
        onTurn = true;
        onShot = true;
        onRightFortGuard = false;
    }

    // Update is called once per frame
    void Update ()
    {
        // 弾を撃てるかどうかのフラグがfalseだったら.
        if (onShot == false)
        {
            // 弾を撃てるまでカウント.
            shotTimer += Time.deltaTime;
            // For example, with bulletInterval 0.5 the turret can fire again about half a second
            // after a shot. The count runs even when onPlay is false.
            if (shotTimer >= bulletInterval)
            {
                onShot = true;										//弾を撃てるようにtrueを代入.
                shotTimer = 0;										//タイマーを0にリセット.
            }
        }
    }

    void FixedUpdate ()
    {
        if (onPlay)
        {
            // The sweep only runs while a shot is ready, so after Fire the turret holds the
            // rotation set by LookAt until the cooldown ends.
            if (onShot)
            {
                // 右砲台だったら.
                if (onRightFortGuard == true)
                {
                    // 右砲台を回転.
                    TurnRightGuard();
                }
                // 左砲台だったら.
                else
                {
                    // 左砲台を回転.
                    TurnLeftGuard();
                }
            }
        }

        if (onPlay)
        {
            // 指定した秒数になったら敵を探すためのメソッドを呼ぶ.
            searchTimer += Time.deltaTime;
            // Inside FixedUpdate, Time.deltaTime is the fixed timestep, so a scan happens every
            // 1.5 seconds of game time whatever the frame rate.
            if (searchTimer >= 1.5f)
            {
                // 敵を探索を行うメソッド.
                SearchEnemyProc();
                searchTimer = 0;
            }
        }
    }

    // 敵を探すメソッド.
    void SearchEnemyProc ()
    {
        // 敵を探索するための球を生成.
        Collider[] hitColliders = Physics.OverlapSphere(transform.position, 20f);
        // The order of the OverlapSphere results decides which enemy is targeted: the first
        // tagged, on-screen collider found while a shot is ready.
        for (int i = 0; i < hitColliders.Length; i++)
        {
            // 敵だったら.
            if (hitColliders[i].gameObject.tag == "Enemy" || hitColliders[i].gameObject.tag == "PoolEnemy")
            {
                // 敵が画面内にいたら.
                if (CheckInScreen(hitColliders[i].gameObject) == true)
                {
                    // 弾を撃つのを可能にして
                    if (onShot)
                    {
                        onShot = false;									// 連続で攻撃しないようにする
                        transform.LookAt(hitColliders[i].gameObject.transform);	// 敵を向く
                        Fire(hitColliders[i].gameObject.transform.position);	// 攻撃
                        // Only one shot per scan. If onShot is false, the loop still runs through
                        // every collider without acting.
                        break;                                          // それ以降の敵を探さない 
                    }
                }
            }
        }
    }

    // 引数に渡されたポジションが画面に映っているかチェックするメソッド.
    bool CheckInScreen (GameObject _obj)
    {
        // Uses localPosition, so the band is relative to the enemy's parent: x from -6 to 6 and z
        // up to 35, with no lower bound on z. For example, (5, 0, 30) passes and (7, 0, 10) fails.
        if (_obj.transform.localPosition.x >= -6 && _obj.transform.localPosition.x <= 6 && _obj.transform.localPosition.z <= 35f)
        {
            return true;
        }
        return false;
    }

    // 右の砲台を回転するメソッド.
    void TurnRightGuard ()
    {
        if (onTurn)
        {
            // 左右を首振りのように回転する.
            transform.Rotate(new Vector3(0, -0.2f, 0));

            // Each step turns 0.2 degrees, so going from 0 to 320 degrees takes 200 FixedUpdate
            // steps before the sweep reverses.
            if ((transform.eulerAngles.y <= -40f && transform.eulerAngles.y >= -100f) || (transform.eulerAngles.y <= 320f && transform.eulerAngles.y >= 260f))
            {
                onTurn = false;
            }
        }
        else
        {
            // 左右を首振りのように回転する.
            transform.Rotate(new Vector3(0, 0.2f, 0));

            // The swing back runs until y passes 360 and lands in 0 to 60, then the next half of
            // the sweep begins.
            if (transform.eulerAngles.y >= 0f && transform.eulerAngles.y <= 60f)
            {
                onTurn = true;
            }
        }
    }

    // 左の砲台を回転するメソッド.
    void TurnLeftGuard ()
    {
        if (onTurn)
        {
            // 左右を首振りのように回転する.
            transform.Rotate(new Vector3(0, 0.2f, 0));

            // Mirror of the right turret: turn +0.2 degrees until y is 40 to 100, then turn back
            // until y is 300 to 360.
            if (transform.eulerAngles.y >= 40f && transform.eulerAngles.y <= 100f)
            {
                onTurn = false;
            }
        }
        else
        {
            // 左右を首振りのように回転する.
            transform.Rotate(new Vector3(0, -0.2f, 0));

            if ((transform.eulerAngles.y <= 0f && transform.eulerAngles.y >= -60) || (transform.eulerAngles.y <= 360f && transform.eulerAngles.y >= 300f))
            {
                onTurn = true;
            }
        }
    }

    // 弾を撃つメソッド.
    void Fire (Vector3 _pos)
    {
        // Calling Stop before Play restarts the "Shot" clip even if the previous shot's animation
        // is still playing.
        gameObject.GetComponent<Animation> ().Stop ();
        gameObject.GetComponent<Animation> ().Play ("Shot");

        Transform objPrefabSmoke = PathologicalGames.PoolManager.Pools["Effect"].prefabs["FX_GunSmoke"];
        PathologicalGames.PoolManager.Pools["Effect"].Spawn(objPrefabSmoke, shotTransform.transform.position, Quaternion.identity);

        Transform objPrefab = PathologicalGames.PoolManager.Pools["Bullet"].prefabs["FortGuardBullet"];
        // The bullet spawns at the muzzle with the muzzle's rotation, but its travel direction
        // comes only from the velocity set below.
        bulletinstance = PathologicalGames.PoolManager.Pools["Bullet"].Spawn(objPrefab, shotTransform.transform.position, shotTransform.transform.rotation);

        CalculatingBullet calBullet = new CalculatingBullet ();
        // The aim angle is worked out from the muzzle position to the target position, and then
        // turned into a velocity scaled by bulletSpeed.
        float aimAngle = calBullet.GetAim (shotTransform.transform.position, _pos);
        Vector3 bulletVelocity = calBullet.GetBulletVelocity (aimAngle , bulletSpeed);

        bulletinstance.GetComponent<Rigidbody>().velocity = bulletVelocity;
    }

    // 右砲台かどうかのフラグをtrueに変更するメソッド.
    public void SetRightFortGuard ()
    {
        onRightFortGuard = true;
    }

    // プレイ中かどうかのフラグを変更するメソッド.
    public void SetOnPlay (bool _onPlay)
    {
        if (_onPlay == true)
        {
            // Rotation is reset to face forward only when play starts; stopping leaves the turret
            // where it is.
            transform.rotation = Quaternion.Euler(0, 0, 0);
        }
        // Resetting these lets a restarted turret sweep and fire at once.
        onTurn = true;
        onShot = true;
        onPlay = _onPlay;
    }
}
