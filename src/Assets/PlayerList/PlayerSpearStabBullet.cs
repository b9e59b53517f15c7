/*
 * Stuck-spear model that destroys itself one second after it becomes active.
 */
using UnityEngine;

public class PlayerSpearStabBullet : MonoBehaviour 
{
	/***********************************/
	/* 起動処理
	/***********************************/
	void OnEnable(){
		
		// １秒後に消す
		Destroy(gameObject, 1f);
	}
}
