/*
 * A helper that searches for enemies on its own, charges at one and strikes it. StartSearch plays
 * Stay and scans once per second within radius 20. A target is picked inside the screen bounds,
 * favouring one side. AttackEnemy sends the body toward it, and the charge ends on a trigger hit
 * or when it has gone past the starting distance. After a hit, a coroutine waits for the Attack
 * animation to end before searching again. SetOnPlay freezes the whole cycle.
 */
using UnityEngine;
using System.Collections;

public class ArcherDog : MonoBehaviour {
	public bool m_OnPriorityRight;
	public float m_AttackDamage;
	public float m_MoveSpeed;

	private bool m_OnPlay;
	private bool m_OnAttack;

	private float m_Distance;
	private Vector3 m_MoveStartPos;

	private bool m_OnSearch;
	private float m_SearchWaitTimer;

	private GameObject targetObj;

	public AudioSource m_AudioSource;

    /// <summary>
	/// 有効化
	/// </summary>
	private void OnEnable() {
		m_OnPlay = true;
		m_OnAttack = false;

		StartSearch();
	}

	/// <summary>
	/// 探索開始
	/// </summary>
	private void StartSearch() {
		gameObject.GetComponent<Animation>().Play("Stay");

		// The timer starts at 1, so the first scan happens on the next Update instead of after a
		// second.
		m_SearchWaitTimer = 1f;
		m_OnSearch = true;
	}

	/// <summary>
	/// 更新
	/// </summary>
	private void Update() {
		if(!m_OnPlay) {
			return;
		}
		if(m_OnAttack) {
			// If the charge travelled farther than the target was at launch, it missed, so it
			// stops and searches again.
			float dis = Vector3.Distance(m_MoveStartPos, transform.position);
			if(dis > m_Distance) {
				m_OnAttack = false;
				GetComponent<Rigidbody>().velocity = Vector3.zero;
				StartSearch();
			}
		}
		if(m_OnSearch) {
			m_SearchWaitTimer += Time.deltaTime;
			if(m_SearchWaitTimer >= 1f) {
				Collider[] cols = Physics.OverlapSphere(transform.position, 20);

				// Every candidate must pass CheckInScreen. The first one that passes becomes the
				// target, and later ones are compared against it. The result depends on the order
				// of the colliders.
				targetObj = null;
				for(int i = 0; i < cols.Length; i++) {
					if((cols[i].gameObject.tag == "Enemy") || (cols[i].gameObject.tag == "PoolEnemy")) {
						if(targetObj == null) {
							CheckInScreen(cols[i].gameObject);
						}
						else {
							if(m_OnPriorityRight) {
								// 右優先
								PriorityRightProc(cols[i].gameObject);
							}
							else {
								// 左優先
								PriorityLeftProc(cols[i].gameObject);
							}
						}
					}
				}
				if(targetObj != null) {
					m_OnSearch = false;
					AttackEnemy(targetObj);
				}
				else {
					m_SearchWaitTimer = 0;
				}
			}
		}
	}

    /// <summary>
    /// 右優先処理
    /// </summary>
    /// <param name="_obj">敵オブジェクト</param>
	private void PriorityRightProc(GameObject _obj) {
		// A candidate replaces the target when its z is smaller or its x is larger. Example:
		// target (0, z 20) and candidate (-3, z 10) means a switch because of the smaller z.
		if(targetObj.transform.localPosition.z > _obj.transform.localPosition.z
			&& targetObj.transform.localPosition.x < _obj.transform.localPosition.x) {
			CheckInScreen(_obj);
		}
		else {
			if(targetObj.transform.localPosition.z > _obj.transform.localPosition.z) {
				CheckInScreen(_obj);
			}
			else if(targetObj.transform.localPosition.x < _obj.transform.localPosition.x) {
				CheckInScreen(_obj);
			}
		}
	}

    /// <summary>
    /// 左優先処理
    /// </summary>
    /// <param name="_obj">敵オブジェクト</param>
	private void PriorityLeftProc(GameObject _obj) {
		// A candidate replaces the target when its z is smaller or its x is smaller.
		if(targetObj.transform.localPosition.z > _obj.transform.localPosition.z
			&& targetObj.transform.localPosition.x > _obj.gameObject.transform.localPosition.x) {
			CheckInScreen(_obj);
		}
		else {
			if(targetObj.transform.localPosition.z > _obj.transform.localPosition.z) {
				CheckInScreen(_obj);
			}
			else if(targetObj.transform.localPosition.x > _obj.transform.localPosition.x) {
				CheckInScreen(_obj);
			}
		}
	}

    /// <summary>
    /// 画面内判定
    /// </summary>
    /// <param name="_obj">敵オブジェクト</param>
    private void CheckInScreen(GameObject _obj) {
        // Accepts only x from -6 to 6 and z up to 35.
        if(_obj.transform.localPosition.x >= -6f) {
            if(_obj.transform.localPosition.x <= 6f) {
				if(_obj.transform.localPosition.z <= 35f) {
					targetObj = _obj;
				}
            }
        }
    }

    /// <summary>
    /// 衝突処理
    /// </summary>
	/// <param name="_other">衝突オブジェクト</param>
	private void OnTriggerEnter(Collider _other) {
		CollisionProc(_other);
	}
	/// <summary>
	/// Also handled on Stay, so an enemy already overlapping when a charge starts still counts as a
	/// hit.
	/// </summary>
	private void OnTriggerStay(Collider _other) {
		CollisionProc(_other);
	}
	private void CollisionProc(Collider _other) {
		if(!m_OnPlay) {
			return;
		}
		if(!m_OnAttack) {
			return;
		}

		// Item boxes take damage through the TakeDamage message; enemies take it through
		// EnemyHealth.
		if((_other.gameObject.tag == "Enemy") || (_other.gameObject.tag == "PoolEnemy") || (_other.gameObject.tag == "ItemBox")) {
			m_OnAttack = false;
			GetComponent<Rigidbody>().velocity = Vector3.zero;
			m_AudioSource.Play();

			if(_other.gameObject.tag == "ItemBox") {
				_other.gameObject.SendMessage("TakeDamage", m_AttackDamage);
			}
			else {
				EnemyHealth enemy = _other.GetComponent<EnemyHealth>();
				enemy.TakeDamage(m_AttackDamage);
			}

			gameObject.GetComponent<Animation>().Play("Attack");

			StartCoroutine("AttackAnimationEndCheck");
		}
	}

	/// <summary>
	/// 敵攻撃
	/// </summary>
	/// <param name="_enemy">攻撃対象</param>
	private void AttackEnemy(GameObject _enemy) {
		m_MoveStartPos = transform.position;
		// This is the distance the miss check in Update compares against.
		m_Distance = Vector3.Distance(transform.position, _enemy.transform.position);

		transform.LookAt(_enemy.transform);

		CalculatingBullet cb = new CalculatingBullet();
		float aim = cb.GetAim(transform.position, _enemy.transform.position);
		// The velocity comes from CalculatingBullet's aim from the dog to the target and from
		// m_MoveSpeed.
		Vector3 vec = cb.GetBulletVelocity(aim, m_MoveSpeed);

		GetComponent<Rigidbody>().velocity = vec;

		gameObject.GetComponent<Animation>().Play("Run");

		m_OnAttack = true;
	}

	/// <summary>
	/// 攻撃アニメーション終了確認
	/// </summary>
	private IEnumerator AttackAnimationEndCheck() {
		while (true) {
			// Checks every 0.5 s, so searching resumes up to half a second after the animation
			// ends.
			yield return new WaitForSeconds(0.5f);
			if(!GetComponent<Animation>().IsPlaying("Attack")) {
				StartSearch();
				break;
			}
		}
	}

    /// <summary>
	/// プレイ可否切り替え
	/// </summary>
    /// <param name="_onPlay">判定</param>
	public void SetOnPlay(bool _onPlay) {
		if(!_onPlay) {
			// Stops the body. Update and collisions do nothing while play is off.
			gameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;
		}
		m_OnPlay = _onPlay;
	}
}
