// Stand-in for NGUI's Localization: each language is a text asset of "KEY = value" lines.
using System.Collections.Generic;
using UnityEngine;

public class Localization : MonoBehaviour {
	static Localization mInstance;

	public TextAsset[] languages;
	string mLanguage;
	Dictionary<string, string> mDictionary = new Dictionary<string, string> ();

	public static Localization instance {
		get {
			if (mInstance == null) mInstance = FindObjectOfType (typeof (Localization)) as Localization;
			return mInstance;
		}
	}

	/// <summary>
	/// Setting it loads the lines of the language asset of that name.
	/// </summary>
	public string currentLanguage {
		get { return mLanguage; }
		set {
			foreach (TextAsset asset in languages) {
				if (asset.name != value) continue;
				mLanguage = value;
				mDictionary.Clear ();
				foreach (string line in asset.text.Split ('\n')) {
					int equals = line.IndexOf ('=');
					if (equals > 0) mDictionary[line.Substring (0, equals).Trim ()] = line.Substring (equals + 1).Trim ();
				}
			}
		}
	}

	/// <summary>
	/// The key itself when the language has no value for it.
	/// </summary>
	public string Get (string key) {
		string value;
		return mDictionary.TryGetValue (key, out value) ? value : key;
	}
}
