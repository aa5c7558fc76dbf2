/*
 * Runs the leaderboard flow against the server built in Scenes, whose entries list records each
 * accepted post. World.Until runs frames in real time because the HTTP reply arrives
 * asynchronously.
 */
using System.Linq;
using Xunit;

public class LeaderboardTests {
	[Fact]
	public void BeatenScoreIsSentAndTheDebriefShowsTheLeaderboard () {
		World.Start ();
		int entries = Scenes.server.entries.Count;
		World.Do ("end addition 2500 beaten", "wait 3.5");
		Assert.Equal (new[] { "Debrief", "PostLeaderboard" }, World.Stack ());

		World.Do ("type Pseudo Ann", "tap Send");
		World.Until (() => World.Stack ().Last () == "Leaderboard");
		Assert.Equal (("Ann", 2500, "addition"), Scenes.server.entries.Last ());
		Assert.Equal (entries + 1, GameManager.instance.leaderboardId);
		Assert.Equal (new[] { "Debrief", "Leaderboard" }, World.Stack ());

		World.Do ("key escape", "tap Leaderboard");
		Assert.Equal (new[] { "Debrief" }, World.Stack ());
		// Back on the debrief, a tap on Leaderboard should leave the stack as it is and log once
		// that it takes no tap.
		Assert.Equal (1, World.Count ("Leaderboard takes no tap"));

		World.Do ("end mixed 700 beaten", "wait 3.5", "type Pseudo Bo", "tap Send");
		World.Until (() => World.Stack ().Last () == "Leaderboard");
		Assert.Equal (entries + 2, GameManager.instance.leaderboardId);
	}

	[Fact]
	public void RefusedSendKeepsThePopupAndCancelPopsIt () {
		World.Start ();
		World.Do ("end addition 10", "wait 3.5");
		Assert.Equal (new[] { "Debrief" }, World.Stack ());

		World.Do ("tap Leaderboard", "wait 0.1", "tap Send");
		// Sending without typing a pseudo should be answered with a 400, logged as an error, while
		// the popup stays open.
		World.Until (() => World.Count ("Error: 400") == 1);
		World.Do ("wait 0.2");
		Assert.Equal (new[] { "Debrief", "PostLeaderboard" }, World.Stack ());

		World.Do ("tap Cancel");
		Assert.Equal (new[] { "Debrief" }, World.Stack ());
		World.Do ("tap Leaderboard", "wait 0.1", "key escape");
		Assert.Equal (new[] { "Debrief" }, World.Stack ());

		World.Do ("tap Leaderboard", "wait 0.1", "type Pseudo Cy", "tap Send");
		World.Until (() => World.Stack ().Last () == "Leaderboard");
		Assert.Equal (("Cy", 10, "addition"), Scenes.server.entries.Last ());
	}
}
