using UnityEngine;

/// <summary>
/// The popup that sends the score with a pseudo. A refused send leaves it open for another try.
/// </summary>
public class PostLeaderboardRoot : BaseRoot {
	public delegate void OnCancel (GameObject popup);
	public delegate void OnScoreSent (GameObject popup);
	public OnCancel onCancel;
	public OnScoreSent onScoreSent;

	public UIInput pseudoInput;

	private void Send () {
		GameManager.instance.pseudo = pseudoInput.text;
		gameObject.AddComponent<SendScore> ().onComplete = ScoreSent;
	}

	private void ScoreSent (int leaderboardId) {
		GameManager.instance.leaderboardId = leaderboardId;
		if (onScoreSent != null) {
			onScoreSent (gameObject);
		}
	}

	private void Cancel () {
		if (onCancel != null) {
			onCancel (gameObject);
		}
	}

	public override void Back () {
		Cancel ();
	}
}
