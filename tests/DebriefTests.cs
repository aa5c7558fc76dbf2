/*
 * Drives the debrief screen through World's command lines, with each test starting a fresh world.
 * It checks the timed reveal of score and grade, the grade thresholds for each mode, and Replay
 * and Home. It checks the Facebook and link buttons by counting lines in the captured console
 * output, and it checks the switch of language.
 */
using UnityEngine;
using Xunit;

public class DebriefTests {
	[Fact]
	public void RevealSlidesCountsAndFadesInTheGrade () {
		World.Start ();
		World.Do ("end addition 2500", "wait 1.5");
		DebriefRoot debrief = World.Top<DebriefRoot> ();
		Assert.False (debrief.scoreLabel.enabled);
		Assert.False (debrief.gradeLabel.enabled);

		// One more second in, the score is partway through its count, strictly between 1 and 2499,
		// while the grade stays hidden.
		World.Do ("wait 1");
		Assert.InRange (int.Parse (debrief.scoreLabel.text), 1, 2499);
		Assert.False (debrief.gradeLabel.enabled);

		World.Do ("wait 1.5");
		Assert.Equal ("2500", debrief.scoreLabel.text);
		Assert.Equal ("Skilled", debrief.gradeLabel.text);
		Assert.Equal (1f, debrief.gradeLabel.alpha);
		Assert.Equal (1f, debrief.rightGradeSprite.alpha);
		// A 2500 score in addition should give the Skilled label with the grade_b sprite, with its
		// halves at -80 and 96 and the slides parted to -160 and 160.
		Assert.Equal ("grade_b", debrief.leftGradeSprite.spriteName);
		Assert.Equal (new Vector3 (-80f, 7f, 0f), debrief.leftGradeSprite.transform.localPosition);
		Assert.Equal (new Vector3 (96f, 7f, 0f), debrief.rightGradeSprite.transform.localPosition);
		Assert.Equal (new Vector3 (-160f, 0f, 0f), debrief.leftSlide[0].transform.localPosition);
		Assert.Equal (new Vector3 (160f, 0f, 0f), debrief.rightSlide[0].transform.localPosition);

		Grade grade = GameManager.instance.grade;
		// The same 600 points grade C in multiplication but D in addition, so thresholds depend on
		// the mode. A new Grade, rather than the manager's, gives D even for 4000 in mixed mode.
		Assert.Equal (GradeIdentifier.C, grade.IdentifierForScore (600, GameMode.MultiplicationMode));
		Assert.Equal (GradeIdentifier.D, grade.IdentifierForScore (600, GameMode.AdditionMode));
		Assert.Equal (GradeIdentifier.S, grade.IdentifierForScore (4000, GameMode.AdditionMode));
		Assert.Equal (GradeIdentifier.D, new Grade ().IdentifierForScore (4000, GameMode.MixedMode));
	}

	[Fact]
	public void ReplayAndHomeReplaceAllScreens () {
		World.Start ();
		World.Do ("end addition 100", "wait 0.1", "tap Replay", "wait 0.1");
		Assert.Equal (new[] { "Game" }, World.Stack ());
		World.Do ("end addition 100", "wait 0.1", "tap Home", "wait 0.1");
		Assert.Equal (new[] { "Home" }, World.Stack ());
	}

	[Fact]
	public void ShareInitsOncePostsTheLocalizedMessageAndLogsIt () {
		World.Start ();
		World.Do ("end multiplication 1234", "wait 0.1", "tap Facebook", "tap Facebook");
		string server = ConnectionManager.instance.phpServerPath;
		Assert.Equal (1, World.Count ("FB.Init"));
		// Two taps should give two feeds and two logged events but a single FB.Init. Count tallies
		// matches across all output captured since Start.
		Assert.Equal (2, World.Count ("FB.Feed link " + server + "facebook_redirect.php, name Bull, message \"I scored 1234 points in Multiplication mode!\", picture " + server + "bull_fb.jpg"));
		Assert.Equal (2, World.Count ("Flurry event BULL_FACEBOOK_POST"));
	}

	[Fact]
	public void LinksLogTheirEventsAndOpenTheRedirects () {
		World.Start ();
		World.Do ("end addition 100", "wait 0.1", "tap Link", "tap Banner");
		string server = ConnectionManager.instance.phpServerPath;
		// The newline in each expected text makes the event and its OpenURL count only as two
		// consecutive lines.
		Assert.Equal (1, World.Count ("Flurry event BULL_OPEN_LINK\nOpenURL " + server + "bull_redirect.php"));
		Assert.Equal (1, World.Count ("Flurry event BULL_OPEN_BANNER\nOpenURL " + server + "bull_banner_redirect.php"));
	}

	[Fact]
	public void PickingALanguageSwitchesLaterCaptions () {
		World.Start ();
		World.Do ("tap Language", "wait 0.1");
		Assert.Equal (new[] { "English", "French" }, Program.Find ("Languages").GetComponent<UIPopupList> ().items);
		Assert.Equal ("Mixed", GameManager.ModeToCaption (GameMode.MixedMode));
		World.Do ("pick Languages French");
		Assert.Equal ("Mixte", GameManager.ModeToCaption (GameMode.MixedMode));
		Assert.Equal ("Débutant", GameManager.instance.grade.LabelFromIdentifier (GradeIdentifier.D));
	}
}
