/*
 * Moves the player sideways from mouse or touch input, fires shots, and runs a
 * stun-then-invincibility cycle. Update reads the press, hold and release of the pointer. A press
 * sets a glide target that FixedUpdate steps toward. While the pointer is held and no glide or
 * pause is active, the player snaps to the pointer's x and calls the virtual Fire, limited by a
 * cooldown and a cap on live bullets. Stun turns off play for CONST_STUN_TIME while the body
 * wiggles, then play resumes and 1.5 seconds of invincibility follow.
 */
using UnityEngine;

public class Player : MonoBehaviour {
	public int numberOfBulletsMax;	// 弾発射総数
	public float bulletSpeed;	// 弾速度
	public float bulletInterval;	// 射撃間隔
	public string bulletName = "Bullet";	// 弾名(プレイヤーと敵で設定)
	public float touchMoveValue = 0.4f;		// タッチ移動量

	public GameObject stunAnimePrefab;
	private GameObject stunAnimeObj;

	/// <summary>
	/// Gates input handling and the shot cooldown in Update. Stun and PausePlayer clear it; the end
	/// of a stun and ReleasePausePlayer set it again.
	/// </summary>
	private bool onPlay = true;
	/// <summary>
	/// Cleared when a shot is fired and set again by Update after bulletInterval seconds of play.
	/// PlayerArcher reads it to know when to show a new hand arrow.
	/// </summary>
	protected bool onShot = true;	// 発射可能

	protected Transform bulletinstance;		// 弾インスタンス

	private float shotTimer;		// 射出タイマー
	private bool onMoveRight;		// 右移動中
	private bool onMoveLeft;		// 左移動中
	/// <summary>
	/// Only the x component is used, as the point where a glide stops.
	/// </summary>
	private Vector3 moveEndPos;			// 移動先
	private bool onPause;		// ポーズ中

	private bool onStun;
	private float stunTimer;
	private bool onTurnRight;
	private float turnTimer;

	/// <summary>
	/// Used both as the stun length and as the lifetime of the stun effect object.
	/// </summary>
	private float CONST_STUN_TIME = 2.0f;
	private bool onInvin;
	private float invinTimer;

	/// <summary>
	/// 有効化
	/// </summary>
	protected virtual void OnEnable() {
		SetOnPlay(true);
		onMoveRight = false;
		onMoveLeft = false;
		onPause = false;
		onStun = false;
		onTurnRight = false;
        onInvin = false;

    }

	/// <summary>
    /// プレイ可否切り替え
    /// </summary>
	/// <param name="_onPlay">判定</param>
	public void SetOnPlay(bool _onPlay) {
		// Ending any stun here stops the stun-end branch in Update from setting onPlay back to
		// true.
		if(!_onPlay) {
			onStun = false;
		}
		onPlay = _onPlay;
	}

	/// <summary>
	/// 更新
	/// </summary>
	protected virtual void Update() {
		// Only input and the shot cooldown depend on onPlay. The stun and invincibility timers
		// below keep running while play is off.
		if(onPlay) {
			if (Input.GetMouseButtonDown(0)) {
				MouseDownActionProc();
			}

			if (Input.GetMouseButton(0)) {
				DragActionProc();
			}
		
			if (Input.GetMouseButtonUp(0)) {
				MouseUpActionProc();
			}

			// Example: with bulletInterval 0.3 at 60 frames per second, the next shot is allowed
			// after about 18 frames.
			if(!onShot) {
				shotTimer += Time.deltaTime;
				if(shotTimer >= bulletInterval) {
					onShot = true;
					shotTimer = 0;
				}
			}
		}

		// While stunned, the body turns at 90 degrees per second and switches direction every 0.2
		// s. It snaps back to identity at each switch, so each swing reaches about 18 degrees.
		if(onStun) {
			stunTimer += Time.deltaTime;
			turnTimer += Time.deltaTime;
			// Input is ignored during the stun, so a pointer still held at the end starts a glide
			// toward it here.
			if(stunTimer >= CONST_STUN_TIME) {
				onStun = false;
				this.gameObject.transform.rotation = Quaternion.identity;
                invinTimer = 0;
                onInvin = true;
                if (Input.GetMouseButton(0)) {
                    // ドラッグ中の場合、移動開始
                    CheckMoveAuto();
                }
                onPlay = true;
			}
			else {
				if(onTurnRight) {
					this.gameObject.transform.Rotate(Vector3.up * (Time.deltaTime * 90.0f));
					if(turnTimer >= 0.2f) {
						turnTimer = 0;
						this.gameObject.transform.rotation = Quaternion.identity;
						onTurnRight = false;
					}
				}
				else {
					this.gameObject.transform.Rotate(Vector3.up * (Time.deltaTime * -90.0f));
					if(turnTimer >= 0.2f) {
						turnTimer = 0;
						this.gameObject.transform.rotation = Quaternion.identity;
						onTurnRight = true;
					}
				}
			}
		}

		// Stun ignores calls during this window.
		if (onInvin) {
			invinTimer += Time.deltaTime;
			if(invinTimer >= 1.5f) {
				onInvin = false;
			}
		}
	}


	/// <summary>
	/// 物理演算呼び出し
	/// </summary>
	private void FixedUpdate() {
		// Each physics step moves by touchMoveValue. The glide can stop up to one step past
		// moveEndPos; for example, with 0.4 from x 0 toward 1.0, it stops at 1.2.
		if(onMoveRight) {
			Vector3 tempPos = this.gameObject.transform.localPosition;
			tempPos.x += touchMoveValue;
			this.gameObject.transform.localPosition = tempPos;
			if(this.gameObject.transform.localPosition.x >= moveEndPos.x) {
				onMoveRight = false;
			}
		}
		if(onMoveLeft) {
			Vector3 tempPos = this.gameObject.transform.localPosition;
			tempPos.x -= touchMoveValue;
			this.gameObject.transform.localPosition = tempPos;
			if(this.gameObject.transform.localPosition.x <= moveEndPos.x) {
				onMoveLeft = false;
			}
		}
	}

	/// <summary>
	/// マウスダウン時処理
	/// </summary>
	protected virtual void MouseDownActionProc() {
        // Casts up to 50 units against the Enemy and Field layers. A hit tagged PauseButton only
        // sets onPause and starts no glide.
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit = new RaycastHit();

        var mask = LayerMask.GetMask(new string[] { "Enemy", "Field" });

        if (Physics.Raycast(ray, out hit, 50, mask) && hit.collider.tag == "PauseButton") {
            onPause = true;
            return;
        }
		CheckMoveAuto();
	}


	/// <summary>
	/// マウス画面位置取得  点滅を防ぐためにワールド座標を取得
	/// </summary>
	/// <returns>ワールド座標</returns>
	private Vector3 GetMousePos() {
		Vector3 pos = Input.mousePosition;
		// Uses the camera's height as the depth, so the screen point is projected that far from
		// the camera.
		pos.z = Camera.main.transform.position.y;
		return Camera.main.ScreenToWorldPoint(pos);
	}

	/// <summary>
	/// 移動位置制限チェック
	/// </summary>
	/// <param name="_pos">移動位置</param>
	/// <returns>チェック後の移動位置</returns>
	private float MoveLimitCheck(float _pos) {
		// Limits x to the range -6 to 6; for example, 7.5 becomes 6.
		if(_pos < -6f) {
			_pos = -6f;
		}
		if(_pos > 6f) {
			_pos = 6f;
		}
		return _pos;
	}

	/// <summary>
	/// 移動方向確認
	/// </summary>
	private void CheckMoveAuto() {
		Vector3 dragPos = GetMousePos();
		dragPos.x = MoveLimitCheck(dragPos.x);
		// A pointer at exactly the player's x starts no glide.
		if(dragPos.x > this.gameObject.transform.localPosition.x) {
			moveEndPos = dragPos;
			onMoveRight = true;
		}
		else if(dragPos.x < this.gameObject.transform.localPosition.x) {
			moveEndPos = dragPos;
			onMoveLeft = true;
		}
	}

	/// <summary>
	/// ドラッグ時処理
	/// </summary>
	protected virtual void DragActionProc() {
		// While gliding or paused, dragging never moves or fires. A glide ends once the pointer is
		// behind the player's current x, and from the next frame drag control takes over.
		if(onMoveRight || onMoveLeft || onPause) {
			if(onMoveRight) {
				// 右移動の場合、ドラッグ位置が移動先を超えていたら、移動停止
				Vector3 dragPos = GetMousePos();
				Vector3 tempPos = this.gameObject.transform.localPosition;
				if(dragPos.x < tempPos.x) {
					onMoveRight = false;
				}
			}
			if(onMoveLeft) {
				// 左移動の場合、ドラッグ位置が移動先を超えていたら、移動停止
				Vector3 dragPos = GetMousePos();
				Vector3 tempPos = this.gameObject.transform.localPosition;
				if(dragPos.x > tempPos.x) {
					onMoveLeft = false;
				}
			}
		}
		else {

            // Firing happens only in this branch, so there are no shots while gliding or paused.
            MovePlayerProc();
			
			// 弾射出中の場合、射出処理無し
			int total = GameObject.FindGameObjectsWithTag(bulletName).Length;
			if (total < numberOfBulletsMax && onShot) {
				onShot = false;
				Fire();
			}
		}
	}

	private void MovePlayerProc() {
		Vector3 dragPos = GetMousePos();
		Vector3 tempPos = this.gameObject.transform.localPosition;
		tempPos.x = dragPos.x;
		tempPos.x = MoveLimitCheck(tempPos.x);
		this.gameObject.transform.localPosition = tempPos;
	}

	/// <summary>
	/// マウスアップ時処理
	/// </summary>
	protected virtual void MouseUpActionProc() {
		onMoveRight = false;
		onMoveLeft = false;
	}

	/// <summary>
	/// 射出
	/// </summary>
	protected virtual void Fire() {
	}

	/// <summary> スタン </summary>
	public void Stun() {
		if(!onPlay) {
			return;
		}
		if(onStun || onInvin) {
			return;
		}

        StunProc();
	}

	/// <summary>
	/// Places the stun effect 2 units above the player. Setting onTurnRight to true makes the first
	/// swing turn right.
	/// </summary>
	protected virtual void StunProc() {
        onPlay = false;
		onMoveRight = false;
		onMoveLeft = false;

		Vector3 animePos = transform.localPosition;
		animePos.y += 2;
		stunAnimeObj = Instantiate(stunAnimePrefab) as GameObject;
		stunAnimeObj.transform.localPosition = animePos;
		stunAnimeObj.transform.rotation = Quaternion.identity;
		Destroy(stunAnimeObj, CONST_STUN_TIME);

		stunTimer = 0.0f;
		turnTimer = 0.0f;
		onTurnRight = true;
		onStun = true;
	}

	/// <summary> Player一時停止 </summary>
	public void PausePlayer() {
		onPlay = false;
		onMoveLeft = false;
		onMoveRight = false;
	}

	/// <summary> Player一時停止解除 </summary>
	public void ReleasePausePlayer() {
		// Restarts a glide toward a pointer that is still held, since presses during the pause
		// were not handled.
		onPause = false;
        if (Input.GetMouseButton(0)) {
            // ドラッグ中の場合、移動開始
            CheckMoveAuto();
        }
        onPlay = true;
    }
}
