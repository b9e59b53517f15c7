/*
 * Puts the sprite assigned to m_GoogleShareImage on the share button image at start.
 */
using UnityEngine;

using UnityEngine.UI;

public class ShareButton : MonoBehaviour {

	public Image m_ShareButtonImage;
	public Sprite m_AppleShareImage;
	public Sprite m_GoogleShareImage;

	// Use this for initialization
	void Start () {
		m_ShareButtonImage.sprite = m_GoogleShareImage;
	}

}
