/*
 * Manages the UI as a stack of screens, each loaded as an additive scene whose root object shares
 * the scene's name. Push, replace and replace-all all go through PushScreenAsync. It waits for the
 * load, gives the new screen's camera a depth above the previous top, scales it to the device
 * aspect ratio and fades it in. Replacement screens are loaded first, and the screens under them
 * are destroyed only once the new one is in place. Focus calls on BaseRoot tell the top screen
 * when it is covered or uncovered, and Escape sends Back to it.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using System.Collections;

public class ScreenManager : MonoBehaviour 
{
	public delegate void OnScreenLoad (GameObject screen);

	private static ScreenManager _screenManagerInstance;
	/// <summary>
	/// Bottom screen first; the last entry is the one drawn on top and receiving focus.
	/// </summary>
	protected List<GameObject> screens = new List<GameObject>();

	public string mainScreen;

	public float 	fadeInDuration 			= 1f;

	public GameObject iPhone5;
	public GameObject iPad;

	private void Awake() {
		// An aspect ratio of exactly 1.5 activates neither object.
		float ratio = (float)Screen.height / Screen.width;

		if (ratio > 1.5f) { // iPhone 1136px/960px = 1,4 <---- from iPad to iPhone5 -----> 640px/960px = 1,5 <= iPhone
			iPhone5.SetActive (true);
		} else if (ratio < 1.5) {
			iPad.SetActive (true);
		}
	}

	private void IsExpired() {
		mainScreen = null;
	}

	private void Start () {
		if (mainScreen != null) {
			PushScreen (mainScreen);
		}
	}

	public static ScreenManager instance 
	{
		get {
			if (_screenManagerInstance == null) {
				_screenManagerInstance = FindObjectOfType(typeof(ScreenManager)) as ScreenManager;
				
				if (_screenManagerInstance == null) {
					GameObject singleton = new GameObject ("_ScreenManager");
					DontDestroyOnLoad (singleton);
					_screenManagerInstance = singleton.AddComponent<ScreenManager>();
				}
			}
			return _screenManagerInstance;
		}
	}

	public static string GetCompleteSceneName (string scene) {
		return scene;
	}

	public List<GameObject> GetActiveScreens() {
		return screens;
	}

	string RandomString () {
		string value = string.Empty;

		// 97 is 'a', so each of the 8 characters is a lowercase letter from a to z.
		for (int i = 0, length = 8; i < length; ++i) {
			value += (char)(97+UnityEngine.Random.Range(0, 26));
		}

		return value;
	}

	void DestroyTweener(UITweener tweener) {
		Destroy (tweener);
	}

	/// <summary>
	/// Fades each UIPanel under the screen from 0 to 1 and removes its tween when done.
	/// finishedDelegate is attached only to the first panel's tween, so it runs once. With a
	/// duration of zero or less, nothing is faded.
	/// </summary>
	protected void FadeIn (GameObject screen, UITweener.OnFinished finishedDelegate = null) {
		if (fadeInDuration > 0.0f) {
			UIPanel[] panels = screen.GetComponentsInChildren<UIPanel>();

			foreach (UIPanel panel in panels) {
				panel.alpha = 0f;

				TweenAlpha tween = panel.gameObject.AddComponent<TweenAlpha>();
				tween.from = 0f;
				tween.to = 1f;
				tween.duration = fadeInDuration;
				tween.onFinished += DestroyTweener;
				if (panels[0] == panel && finishedDelegate != null) {
					tween.onFinished += finishedDelegate;
				}
			}
		}
	}

	protected BaseRoot LastScreen () {
		if (screens.Count > 0) {
			return screens[screens.Count - 1].GetComponent<BaseRoot>();
		}
		return null;
	}

	void AdaptScreenToResolution(GameObject screen) {
		float ratio = (float)Screen.height / Screen.width;
		
		screen.GetComponent<UIRoot>().scalingStyle = UIRoot.Scaling.FixedSize;
		
		if (ratio > 1.5f) { // iPhone 1136px/960px = 1,4 <---- from iPad to iPhone5 -----> 640px/960px = 1,5 <= iPhone
			// Scales the manual height from a 960 base by the aspect ratio: a 640x1136 screen has
			// a ratio of 1.775, giving 1.775 / 1.5 * 960 = 1136.
			float height = ratio / 1.5f * 960f;
			screen.GetComponent<UIRoot>().manualHeight = (int)(height);
			iPhone5.GetComponent<UIRoot>().manualHeight = (int)(height);
		} else if (ratio < 1.5) {
			screen.GetComponent<UIRoot>().manualHeight = 1024;
		}
	}

	IEnumerator PushScreenAsync (string screenName, OnScreenLoad loadDelegate = null) {
		screenName = GetCompleteSceneName (screenName);

		AsyncOperation async = Application.LoadLevelAdditiveAsync (screenName);

		while (!async.isDone) {
			yield return string.Empty;
		}

		// Finds the new scene's root by the scene's name, then adds a random suffix so a later
		// load of the same scene finds its own root rather than this one.
		GameObject screen = GameObject.Find (screenName);
		screen.name += '_' + RandomString ();

		// The first screen gets camera depth 0, and each later one draws one above the current
		// top.
		screen.GetComponentInChildren<Camera>().depth = (screens.Count == 0) ? 0 : screens[screens.Count - 1].GetComponentInChildren<Camera>().depth + 1;

		screens.Add (screen);
		AdaptScreenToResolution (screen);
		FadeIn (screen);

		if (loadDelegate != null) {
			loadDelegate.Invoke (screen);
		}
	}

	public void PushScreen (string screenName, OnScreenLoad loadDelegate = null) {
		// The current top loses focus as soon as the push starts, before the new screen has
		// loaded.
		if (LastScreen ()) {
			LastScreen ().LoseFocus();
		}
		StartCoroutine ( PushScreenAsync (screenName, loadDelegate) );
	}

	public void RemoveScreenAtIndex (int index) {
		Destroy(screens[index]);
		screens.RemoveAt (index);
	}

	/// <summary>
	/// Runs after the new screen is added, so index Count - 2 is the screen being replaced.
	/// </summary>
	void LoadedReplaceScreen(GameObject screen) {
		if (screens.Count > 1) {
			RemoveScreenAtIndex (screens.Count - 2);
		}
	}

	public void ReplaceScreen (string screenName) {
		if (LastScreen ()) {
			LastScreen ().WillBeDismissed();
			LastScreen ().LoseFocus();
		}
		StartCoroutine ( PushScreenAsync (screenName, LoadedReplaceScreen) );
	}

	void LoadedReplaceAllScreens(GameObject screen) {
		while (screens.Count > 1) {
			RemoveScreenAtIndex (screens.Count - 2);
		}
	}

	/// <summary>
	/// Every current screen is told it will be dismissed, but only the top one loses focus.
	/// </summary>
	public void ReplaceAllScreens (string screenName) {
		foreach (GameObject screen in screens) {
			screen.GetComponent<BaseRoot>().WillBeDismissed();
		}
		if (LastScreen ()) {
			LastScreen ().LoseFocus();
		}
		StartCoroutine ( PushScreenAsync (screenName, LoadedReplaceAllScreens) );
	}

	/// <summary>
	/// Removes the top screen, if any, and gives focus back to the screen now on top.
	/// </summary>
	public void PopScreen () {
		if (screens.Count > 0) {
			RemoveScreenAtIndex (screens.Count - 1);
		}
		
		if (LastScreen ()) {
			LastScreen ().GainFocus();
		}
	}

	public void Update () {
		if (Input.GetKeyDown (KeyCode.Escape) && screens.Count > 0) {
			screens[screens.Count-1].GetComponent<BaseRoot>().Back ();
		}
	}
}
