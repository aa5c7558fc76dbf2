/*
 * Checks the screen manager: the root picked from the screen size and the stack of screens as
 * pushes, replaces and pops change it. It also covers camera depth, fading, which screen takes
 * taps, the exit popup, and how buttons follow their enabled state.
 */
using UnityEngine;
using Xunit;

public class ScreenTests {
	[Fact]
	public void StartPicksTheRootByRatioAndPushesHome () {
		World.Start ();
		Assert.NotNull (GameObject.Find ("iPhone5"));
		Assert.Null (GameObject.Find ("iPad"));
		Assert.Equal (new[] { "Home" }, World.Stack ());
		// At 640 by 1136 the iPhone5 root is picked, and at 768 by 1024 the iPad one, each with
		// manualHeight equal to the screen height.
		Assert.Equal (1136, World.Top<UIRoot> ().manualHeight);

		World.Start (768, 1024);
		Assert.Null (GameObject.Find ("iPhone5"));
		Assert.NotNull (GameObject.Find ("iPad"));
		Assert.Equal (1024, World.Top<UIRoot> ().manualHeight);
	}

	[Fact]
	public void StackPushesReplacesAndPopsWithDepthFadeAndFocus () {
		World.Start ();
		ScreenManager manager = ScreenManager.instance;
		GameObject home = manager.GetActiveScreens ()[0];
		manager.PushScreen ("Game");
		World.Do ("wait 0.5");
		Assert.Equal (new[] { "Home", "Game" }, World.Stack ());
		// The pushed screen gets camera depth 1 and, half a second in, is partway through its
		// fade. Meanwhile Home's UICamera is off, so its Language button takes no tap.
		Assert.Equal (1f, World.Top<Camera> ().depth);
		Assert.InRange (World.Top<UIPanel> ().alpha, 0.3f, 0.7f);
		Assert.False (home.GetComponentInChildren<UICamera> ().enabled);
		Assert.False (UICamera.Tap (Program.Find ("Language")));

		manager.ReplaceScreen ("Leaderboard");
		World.Do ("wait 1.1");
		Assert.Equal (new[] { "Home", "Leaderboard" }, World.Stack ());
		// Replacing keeps the stack's height, but the new top gets depth 2. After 1.1 seconds its
		// fade is done and its TweenAlpha removed.
		Assert.Equal (2f, World.Top<Camera> ().depth);
		Assert.Equal (1f, World.Top<UIPanel> ().alpha);
		Assert.Null (World.Top<TweenAlpha> ());

		World.Do ("key escape");
		Assert.Equal (new[] { "Home" }, World.Stack ());
		Assert.True (home.GetComponentInChildren<UICamera> ().enabled);

		manager.PushScreen ("Game");
		manager.ReplaceAllScreens ("Leaderboard");
		World.Do ("wait 0.1");
		Assert.Equal (new[] { "Leaderboard" }, World.Stack ());
	}

	[Fact]
	public void ExitPopupCancelsOnTapAndEscapeAndConfirmGoesHome () {
		World.Start ();
		ScreenManager.instance.ReplaceAllScreens ("Game");
		World.Do ("wait 0.1", "quit", "wait 0.1");
		Assert.Equal (new[] { "Game", "GameExit" }, World.Stack ());
		World.Do ("tap Cancel");
		Assert.Equal (new[] { "Game" }, World.Stack ());
		World.Do ("quit", "wait 0.1", "key escape");
		Assert.Equal (new[] { "Game" }, World.Stack ());
		World.Do ("quit", "wait 0.1", "tap Confirm", "wait 0.1");
		Assert.Equal (new[] { "Home" }, World.Stack ());
	}

	[Fact]
	public void ButtonsFollowTheirColliderWithTheirColour () {
		World.Start ();
		World.Do ("quit", "wait 0.1");
		GameObject cancel = Program.Find ("Cancel");
		UIButton button = cancel.GetComponent<UIButton> ();
		UISprite sprite = cancel.GetComponent<UISprite> ();

		button.isEnabled = false;
		button.OnHover (true);
		World.Do ("wait 0.2");
		Assert.False (cancel.GetComponent<Collider> ().enabled);
		Assert.Equal (button.disabledColor, sprite.color);
		// Disabling the button turns its collider off, so a tap fails. The disabled colour comes
		// back on reactivation even after the sprite was repainted white.
		Assert.False (UICamera.Tap (cancel));

		cancel.SetActive (false);
		sprite.color = Color.white;
		cancel.SetActive (true);
		Assert.Equal (button.disabledColor, sprite.color);

		button.isEnabled = true;
		World.Do ("wait 0.2");
		Assert.Equal (Color.white, sprite.color);
		button.OnPress (true);
		World.Do ("wait 0.2");
		Assert.Equal (button.pressed, sprite.color);

		World.Do ("tap Cancel", "tap Language", "wait 0.1");
		Assert.Equal (new[] { "Home" }, World.Stack ());
		Assert.True (Program.Find ("Languages").activeSelf);
	}
}
