/*
 * Sends form posts to a server as coroutines and hands each parsed reply to a success or a failure
 * callback. CallPhp starts the coroutine, which turns each parameter into a text field, checks
 * once a frame until the request is done, and then passes the PhpHelper to onOK when it holds no
 * error, or to onNOK otherwise.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ConnectionBase : MonoBehaviour {
	public delegate void OnResult (PhpHelper phpHelper);

	/// <summary>
	/// Posts the parameters as a form; onOK gets the parsed reply, onNOK the request's or the
	/// parse's error.
	/// </summary>
	protected void CallPhp (string name, string url, Dictionary<string, object> parameters, OnResult onOK, OnResult onNOK) {
		StartCoroutine (CallPhpAsync (name, url, parameters, onOK, onNOK));
	}

	IEnumerator CallPhpAsync (string name, string url, Dictionary<string, object> parameters, OnResult onOK, OnResult onNOK) {
		WWWForm form = new WWWForm ();
		foreach (KeyValuePair<string, object> parameter in parameters) {
			// A null value is sent as an empty field rather than being left out.
			form.AddField (parameter.Key, parameter.Value == null ? string.Empty : parameter.Value.ToString ());
		}

		Debug.Log ("Calling " + name + " at " + url);
		WWW www = new WWW (url, form);
		while (!www.isDone) {
			yield return null;
		}

		PhpHelper phpHelper = new PhpHelper (www);
		if (phpHelper.error == null) {
			onOK (phpHelper);
		} else {
			onNOK (phpHelper);
		}
	}
}
