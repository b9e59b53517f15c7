using UnityEngine;

public class BomberShadow : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		Vector3 sPos = transform.parent.gameObject.transform.position;
		float yPos = sPos.y - 0.4f;
		sPos.y -= yPos;
		this.transform.position = sPos;
	}
}
