/*
 * On click, sets the target object active or inactive according to state.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Interaction/Button Activate")]
public class UIButtonActivate : MonoBehaviour
{
	public GameObject target;
	public bool state = true;

	void OnClick () { if (target != null) NGUITools.SetActive(target, state); }
}
