/*
 * One-shot component that posts the player's pseudo, score and mode to the score server when it
 * starts. It then reports the returned id or the error through its delegates and removes itself
 * either way.
 */
using UnityEngine;
using System.Collections.Generic;

public class SendScore : ConnectionBase {

	public delegate void OnComplete (int leaderboardId);
	public delegate void OnFail (string errorMessage);

	public OnComplete onComplete;
	public OnFail onFail;

	void SetOK (PhpHelper phpHelper) {
		Dictionary<string, object> json = phpHelper.jsonOutput as Dictionary<string, object>;
		// The server's id field is read as a string and parsed to an int.
		int idAsInt = int.Parse (json["id"] as string);

		if (onComplete != null) {
			onComplete.Invoke (idAsInt);
		}

		Destroy (this);
	}

	void SetNOK (PhpHelper phpHelper) {
		Debug.LogError (phpHelper.error);

		if (onFail != null) {
			onFail.Invoke (phpHelper.error);
		}

		Destroy (this);
	}

	void Start () {
		Dictionary<string, object> parameters = new Dictionary<string, object> ();
		parameters.Add ("pseudo", GameManager.instance.pseudo);
		parameters.Add ("score", GameManager.instance.score);
		parameters.Add ("mode", GameManager.ModeToIdentifier (GameManager.instance.mode));

		CallPhp ("send_score", ConnectionManager.instance.phpServerPath + "/send_score.php", parameters, SetOK, SetNOK);
	}
}
