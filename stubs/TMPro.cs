// Stand-in for TextMesh Pro (TMPro), which cannot be had here.
// Written from what Hero or Dead calls (TextMeshProUGUI.text, declared on TMP_Text), not from the library's code.
// The text is kept (a device would draw it); Instantiate copies it (CopyFrom).
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
	public abstract class TMP_Text : Graphic
	{
		public virtual string text { get; set; } = "";
		internal override void CopyFrom(Component source) { base.CopyFrom(source); text = ((TMP_Text)source).text; }
	}

	public class TextMeshProUGUI : TMP_Text { }
}
