using UnityEngine;

/// <summary>
/// Counts the label's text from one number to another.
/// </summary>
public class TweenNumericLabel : UITweener {
	public int from;
	public int to;

	protected override void OnUpdate (float factor) {
		GetComponent<UILabel> ().text = Mathf.RoundToInt (from + (to - from) * factor).ToString ();
	}
}
