/*
 * Removes the stuck-arrow object one second after it is enabled.
 */
using UnityEngine;

public class PlayerArcherStabArrow : MonoBehaviour {

	private void OnEnable() {
		Destroy(this.gameObject, 1f);
	}
}
