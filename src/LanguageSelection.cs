/*
 * Fills an NGUI popup list with the names of the available language files, preselects the current
 * language, and applies a new choice to Localization.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Interaction/Language Selection")]
[RequireComponent(typeof(UIPopupList))]
public class LanguageSelection : MonoBehaviour
{
	UIPopupList mList;

	void Start () {
		mList = GetComponent<UIPopupList>();
		UpdateList();

		// The popup reports a selection by calling the method named here on this object, so
		// renaming OnLanguageSelection breaks the link.
		mList.eventReceiver = gameObject;
		mList.functionName = "OnLanguageSelection";
	}

	void UpdateList () {
		if (Localization.instance != null && Localization.instance.languages != null) {
			mList.items.Clear();

			for (int i = 0, count = Localization.instance.languages.Length; i < count; ++i) {
				TextAsset lang = Localization.instance.languages[i];
				if (lang != null) mList.items.Add(lang.name);
			}

			mList.selection = Localization.instance.currentLanguage;
		}
	}

	void OnLanguageSelection ( string language ) {
		if (Localization.instance != null) {
			Localization.instance.currentLanguage = language;
		}
	}
}
