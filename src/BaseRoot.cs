using UnityEngine;

/// <summary>
/// The root of every screen. Only the screen with focus has its UICamera enabled, so only the top
/// screen takes taps.
/// </summary>
public class BaseRoot : MonoBehaviour {
	protected void Start () {
		GainFocus ();
	}

	public void LoseFocus () {
		GetComponentInChildren<UICamera> ().enabled = false;
	}

	public void GainFocus () {
		GetComponentInChildren<UICamera> ().enabled = true;
	}

	/// <summary>
	/// Nothing scheduled runs on a screen that is being replaced.
	/// </summary>
	public void WillBeDismissed () {
		CancelInvoke ();
	}

	public virtual void Back () {
		ScreenManager.instance.PopScreen ();
	}
}
