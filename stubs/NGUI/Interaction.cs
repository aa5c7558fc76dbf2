// Stand-in for NGUI's interaction parts (UICamera, UIButtonColor, UIImageButton, UIButtonMessage,
// UIPopupList, NGUITools): a host tap goes through UICamera to the widget as OnClick.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour {
	/// <summary>
	/// The widget gets OnClick only when the UICamera of its screen and its own collider are enabled.
	/// </summary>
	public static bool Tap (GameObject widget) {
		Transform root = widget.transform;
		while (root.parent != null) root = root.parent;

		UICamera camera = root.GetComponentInChildren<UICamera> ();
		Collider col = widget.GetComponent<Collider> ();
		if (!camera || !camera.enabled || !col || !col.enabled || !widget.activeInHierarchy) return false;

		widget.SendMessage ("OnClick");
		return true;
	}
}

public class UIButtonColor : MonoBehaviour {
	public GameObject tweenTarget;
	public Color hover = new Color (0.6f, 1f, 0.2f);
	public Color pressed = Color.grey;
	public Color defaultColor = Color.white;
	protected bool mStarted = false;

	/// <summary>
	/// Takes the target's colour as the default one.
	/// </summary>
	protected void Init () {
		if (tweenTarget == null) tweenTarget = gameObject;
		UIWidget widget = tweenTarget.GetComponent<UIWidget> ();
		if (widget) defaultColor = widget.color;
	}

	protected virtual void OnEnable () {
		if (mStarted) OnHover (false);
	}

	public virtual void OnHover (bool isOver) { Tween (isOver ? hover : defaultColor); }

	public virtual void OnPress (bool isPressed) { Tween (isPressed ? pressed : defaultColor); }

	void Tween (Color color) {
		if (!mStarted) {
			mStarted = true;
			Init ();
		}
		TweenColor.Begin (tweenTarget, 0.15f, color);
	}
}

public class UIImageButton : MonoBehaviour {
	/// <summary>
	/// The collider's state is the enabled state.
	/// </summary>
	public bool isEnabled {
		get { Collider col = collider; return col && col.enabled; }
		set { Collider col = collider; if (col) col.enabled = value; }
	}
}

public class UIButtonMessage : MonoBehaviour {
	public GameObject target;
	public string functionName;

	void OnClick () { (target ? target : gameObject).SendMessage (functionName, gameObject); }
}

public class UIPopupList : MonoBehaviour {
	public List<string> items = new List<string> ();
	public GameObject eventReceiver;
	public string functionName = "OnSelectionChange";
	string mSelection;

	/// <summary>
	/// A new selection is sent to the receiver's function.
	/// </summary>
	public string selection {
		get { return mSelection; }
		set {
			mSelection = value;
			if (eventReceiver != null && !string.IsNullOrEmpty (functionName)) eventReceiver.SendMessage (functionName, value);
		}
	}
}

public static class NGUITools {
	public static void SetActive (GameObject go, bool state) { go.SetActive (state); }
}
