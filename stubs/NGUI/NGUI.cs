// Stand-in for the NGUI UI kit (not NGUI itself): the label, the click listener and the last touch
// position that the HUD and the steering wheel use.
using UnityEngine;

public class UILabel : MonoBehaviour {
	public string text = string.Empty;
}

public class UIEventListener : MonoBehaviour {
	public delegate void VoidDelegate(GameObject go);
	public VoidDelegate onClick;

	/// <summary>The object's listener, added on first use.</summary>
	public static UIEventListener Get(GameObject go) {
		UIEventListener listener = go.GetComponent<UIEventListener>();
		return listener != null ? listener : go.AddComponent<UIEventListener>();
	}
	// The OnClick message, as NGUI's camera sends it to the tapped object.
	void OnClick() {
		if (onClick != null) {
			onClick(gameObject);
		}
	}
}

public class UICamera : MonoBehaviour {
	public static Vector2 lastTouchPosition;
}
