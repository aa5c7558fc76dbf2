// The engine's part that Unity's scene files play: the main scene and each screen, built in code
// with their inspector data set before they wake.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Scenes {
	/// <summary>
	/// Static, so a later call of MainScene reuses the same server and its port.
	/// </summary>
	public static ScoreServer server;
	/// <summary>
	/// The server's port, which is also written into the connection manager's path.
	/// </summary>
	static int port;

	static GameObject Child (GameObject parent, string name) {
		GameObject child = new GameObject (name);
		child.transform.parent = parent.transform;
		return child;
	}

	/// <summary>
	/// Registers the screens' builders, starts the score server once, and wakes the main scene at
	/// the given screen size.
	/// </summary>
	public static void MainScene (int width, int height) {
		Screen.SetResolution (width, height, true);
		// Each builder is registered under its screen's name, and each one wakes its root only
		// after filling it.
		Host.scenes["Home"] = Home;
		Host.scenes["Game"] = Game;
		Host.scenes["Debrief"] = Debrief;
		Host.scenes["PostLeaderboard"] = PostLeaderboard;
		// Leaderboard gets a bare root with only its camera and panel.
		Host.scenes["Leaderboard"] = () => NewScreen<BaseRoot> ("Leaderboard").gameObject.SetActive (true);
		Host.scenes["GameExit"] = GameExit;
		// FreePort takes a loopback port that is free at that moment, and the server then listens
		// on it.
		if (server == null) {
			port = ScoreServer.FreePort ();
			server = new ScoreServer (port);
		}

		GameObject scene = new GameObject ("Main");
		// The scene stays asleep until the end of this method, so no component wakes with its
		// lists still empty.
		scene.SetActive (false);

		GameManager gameManager = Child (scene, "GameManager").AddComponent<GameManager> ();
		// Each list is ordered by stage: from stage 1 paths are 2 to 3 cells long, and from stage
		// 5 on 3 to 5.
		gameManager.additionPathLengths = new List<PathLengthDifficulty> { new PathLengthDifficulty { stage = 1, minLength = 2, maxLength = 3 }, new PathLengthDifficulty { stage = 5, minLength = 3, maxLength = 5 } };
		gameManager.multiplicationPathLengths = new List<PathLengthDifficulty> { new PathLengthDifficulty { stage = 1, minLength = 2, maxLength = 2 }, new PathLengthDifficulty { stage = 5, minLength = 2, maxLength = 3 } };
		// Mixed mode shares the addition lists themselves, not copies, so a change to one shows in
		// the other.
		gameManager.mixedPathLengths = gameManager.additionPathLengths;
		gameManager.additionMinGoal = new List<GoalDifficulty> { new GoalDifficulty { stage = 1, minimumGoal = 5, maximumGoal = 15 }, new GoalDifficulty { stage = 5, minimumGoal = 10, maximumGoal = 30 } };
		gameManager.multiplicationMinGoal = new List<GoalDifficulty> { new GoalDifficulty { stage = 1, minimumGoal = 4, maximumGoal = 40 } };
		gameManager.mixedMinGoal = new List<GoalDifficulty> { new GoalDifficulty { stage = 1, minimumGoal = 10, maximumGoal = 60 } };
		gameManager.additionFigures = new List<FigureDifficulty> { new FigureDifficulty { stage = 1, maxFigure = 5 }, new FigureDifficulty { stage = 5, maxFigure = 9 } };
		gameManager.multiplicationFigures = new List<FigureDifficulty> { new FigureDifficulty { stage = 1, maxFigure = 6 } };
		gameManager.mixedFigures = gameManager.additionFigures;
		gameManager.figuresMaxOccurrences = new List<int> { 6, 6, 6, 6, 6, 6, 6, 6, 6 };
		// There are four ascending minimums per mode, for C up to S: an addition score of 2500
		// passes 1000 and 2000 but not 3000, so it grades B.
		gameManager.grade.additionMinimums = new List<int> { 1000, 2000, 3000, 4000 };
		gameManager.grade.multiplicationMinimums = new List<int> { 500, 1000, 1500, 2000 };
		gameManager.grade.mixedMinimums = new List<int> { 300, 600, 900, 1200 };

		ScreenManager screenManager = Child (scene, "ScreenManager").AddComponent<ScreenManager> ();
		screenManager.mainScreen = "Home";
		// Both device roots start inactive, and only iPhone5 carries a UIRoot.
		screenManager.iPhone5 = Child (scene, "iPhone5");
		screenManager.iPhone5.SetActive (false);
		screenManager.iPhone5.AddComponent<UIRoot> ();
		screenManager.iPad = Child (scene, "iPad");
		screenManager.iPad.SetActive (false);

		// The address ends with a slash, so a page name can be appended to it directly.
		Child (scene, "ConnectionManager").AddComponent<ConnectionManager> ().phpServerPath = "http://127.0.0.1:" + port + "/";

		Localization localization = Child (scene, "Localization").AddComponent<Localization> ();
		// Every .txt file in the Languages folder beside the program becomes a language named
		// after its file, in path order; setting English then loads the asset named English.
		localization.languages = Directory.GetFiles (Path.Combine (AppContext.BaseDirectory, "Languages"), "*.txt").OrderBy (file => file)
			.Select (file => new TextAsset (File.ReadAllText (file)) { name = Path.GetFileNameWithoutExtension (file) }).ToArray ();
		localization.currentLanguage = "English";

		scene.SetActive (true);
	}

	/// <summary>
	/// A screen's root, named after it and still asleep, with its camera and its panel.
	/// </summary>
	static T NewScreen<T> (string name) where T : BaseRoot, new () {
		// The root is deactivated before anything is added, so all of the screen's components wake
		// together when its builder activates it.
		GameObject root = new GameObject (name);
		root.SetActive (false);
		root.AddComponent<UIRoot> ();
		// The camera object carries both the Camera whose depth Show prints and the UICamera that
		// BaseRoot toggles for focus and that Tap checks.
		Child (root, "Camera").AddComponent<Camera> ().gameObject.AddComponent<UICamera> ();
		Child (root, "Panel").AddComponent<UIPanel> ();
		return root.AddComponent<T> ();
	}

	static GameObject Panel (BaseRoot root) {
		return root.GetComponentInChildren<UIPanel> ().gameObject;
	}

	/// <summary>
	/// A button that sends functionName to the screen's root when tapped.
	/// </summary>
	static GameObject Button (BaseRoot root, string name, string functionName, bool image = false) {
		// Buttons hang under the screen's panel, and the collider is what lets Tap reach them.
		GameObject button = Child (Panel (root), name);
		button.AddComponent<Collider> ();
		button.AddComponent<UISprite> ();
		// An image button gets UIImageButton, whose enabled state is its collider's; any other
		// gets a UIButton with itself as tween target.
		if (image) {
			button.AddComponent<UIImageButton> ();
		} else {
			button.AddComponent<UIButton> ().tweenTarget = button;
		}
		// A null functionName gives a button that sends no message, as with the Home screen's
		// language button.
		if (functionName != null) {
			// On a tap, UIButtonMessage's OnClick sends functionName to the root with the button
			// as its argument.
			UIButtonMessage message = button.AddComponent<UIButtonMessage> ();
			message.target = root.gameObject;
			message.functionName = functionName;
		}
		return button;
	}

	static void Home () {
		BaseRoot root = NewScreen<BaseRoot> ("Home");
		GameObject list = Child (Panel (root), "Languages");
		list.SetActive (false);
		list.AddComponent<UIPopupList> ();
		list.AddComponent<LanguageSelection> ();
		// The language list starts hidden and becomes the target of the language button's
		// UIButtonActivate.
		Button (root, "Language", null).AddComponent<UIButtonActivate> ().target = list;
		root.gameObject.SetActive (true);
	}

	/// <summary>
	/// A 5×5 grid whose orthogonal neighbours each share a connector sprite.
	/// </summary>
	static void Game () {
		BaseRoot root = NewScreen<BaseRoot> ("Game");
		Grid grid = Child (Panel (root), "Grid").AddComponent<Grid> ();
		// Cells are numbered row by row, so cell i sits in row i / 5 and column i % 5.
		grid.rows = grid.columns = 5;
		grid.buttons = new List<GameObject> ();
		for (int i = 0; i < 25; i++) {
			GameObject cell = Child (grid.gameObject, "Cell" + i);
			cell.AddComponent<GridButton> ().label = cell.AddComponent<UILabel> ();
			grid.buttons.Add (cell);
		}
		for (int i = 0; i < 25; i++) {
			// Each pair is linked once, from its lower index: i + 1 is the right neighbour and i +
			// 5 the one below.
			foreach (int j in new[] { i + 1, i + 5 }) {
				// This skips pairs past the last cell and the wrap from a row's end to the next
				// row's start, such as 4 and 5; cell 0 links to 1 and 5, while cell 24 starts no
				// pair.
				if (j >= 25 || (j == i + 1 && j % 5 == 0)) continue;
				// One connector object is shared by both cells, each descriptor pointing at the
				// other cell; there are 40 in all, 20 across and 20 down.
				GameObject connector = Child (grid.gameObject, "Connector" + i + "_" + j);
				grid.buttons[i].GetComponent<GridButton> ().connectors.Add (new ConnectorDescriptor { figureSprite = grid.buttons[j], connectorSprite = connector });
				grid.buttons[j].GetComponent<GridButton> ().connectors.Add (new ConnectorDescriptor { figureSprite = grid.buttons[i], connectorSprite = connector });
			}
		}
		root.gameObject.SetActive (true);
	}

	static void Debrief () {
		DebriefRoot root = NewScreen<DebriefRoot> ("Debrief");
		GameObject left = Child (Panel (root), "LeftPanel");
		GameObject right = Child (Panel (root), "RightPanel");
		left.transform.localPosition = new Vector3 (-160f, 0f, 0f);
		right.transform.localPosition = new Vector3 (160f, 0f, 0f);
		root.leftSlide.Add (left);
		root.rightSlide.Add (right);
		root.scoreLabel = Child (left, "Score").AddComponent<UILabel> ();
		root.gradeLabel = Child (right, "Grade").AddComponent<UILabel> ();
		root.gradeLabel.font = root.gradeLabel.gameObject.AddComponent<UIFont> ();
		root.leftGradeSprite = Child (right, "LeftGrade").AddComponent<UISprite> ();
		root.rightGradeSprite = Child (right, "RightGrade").AddComponent<UISprite> ();
		// The leaderboard button is an image button, so turning it off through isEnabled disables
		// its collider.
		root.leaderboardButton = Button (root, "Leaderboard", "PostOnLeaderboard", true).GetComponent<UIImageButton> ();
		Button (root, "Replay", "Replay");
		Button (root, "Home", "GotoHome");
		Button (root, "Facebook", "ShareOnFacebook");
		Button (root, "Link", "GotoBull");
		Button (root, "Banner", "BannerClicked");
		root.gameObject.SetActive (true);
	}

	static void PostLeaderboard () {
		PostLeaderboardRoot root = NewScreen<PostLeaderboardRoot> ("PostLeaderboard");
		root.pseudoInput = Child (Panel (root), "Pseudo").AddComponent<UIInput> ();
		Button (root, "Send", "Send");
		Button (root, "Cancel", "Cancel");
		root.gameObject.SetActive (true);
	}

	static void GameExit () {
		GameExitRoot root = NewScreen<GameExitRoot> ("GameExit");
		Button (root, "Cancel", "Cancel");
		Button (root, "Confirm", "Confirm");
		root.gameObject.SetActive (true);
	}
}
