/*
 * Tests the grid and its arithmetic on a Game screen reached by replacing all screens. Covered are
 * filling and refilling of figures, neighbour connections, random paths, the three solvers, and
 * the game manager's difficulty per mode and stage, with the fallbacks used when its tables are
 * null. Path lays out a path along the first row by writing its figures straight into the grid, so
 * solver results don't depend on the random fill.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests {
	static Grid GameGrid () {
		World.Start ();
		ScreenManager.instance.ReplaceAllScreens ("Game");
		World.Do ("wait 0.1");
		return World.Top<Grid> ();
	}

	static GridPath Path (Grid grid, params int[] figures) {
		GridPath path = new GridPath (grid);
		for (int column = 0; column < figures.Length; column++) {
			grid.SetFigureAt (0, column, figures[column]);
			path.coordinates.Add (new Vector2 (column, 0));
		}
		return path;
	}

	[Fact]
	public void GridFillsWithinCapsRefillsPathsAndConnectsNeighbours () {
		Grid grid = GameGrid ();
		// Across the 25 cells, the counts of figures 1 to 5 add up to 25, so every cell holds one
		// of them, and no figure appears more than 6 times.
		Assert.Equal (25, Enumerable.Range (1, 5).Sum (grid.CountFigure));
		Assert.All (Enumerable.Range (1, 5), figure => Assert.InRange (grid.CountFigure (figure), 0, 6));
		Assert.Equal (grid.FigureAt (0, 0).ToString (), grid.GetFigureButtonAt (0, 0).label.text);
		Assert.StartsWith (grid.FigureAt (4, 0) + ", ", grid.ToString ());

		int[] before = grid.buttons.Select (button => button.GetComponent<GridButton> ().Figure ()).ToArray ();
		// Writing zeros into cells 0 and 1 and refilling only that path must leave the other 23
		// buttons unchanged.
		grid.RandomizeOnPath (Path (grid, 0, 0), 1);
		for (int i = 0; i < 25; i++) {
			if (i < 2) Assert.InRange (grid.FigureAt (0, i), 1, 5);
			else Assert.Equal (before[i], grid.buttons[i].GetComponent<GridButton> ().Figure ());
		}

		GameObject connector = null;
		// Any button may start when there is no previous one, and an object that is not a button
		// never connects. Buttons 4 then 5 are refused and connector stays null. Buttons 0 then 5
		// connect through Connector0_5.
		Assert.True (grid.CanConnect (null, grid.buttons[0], ref connector));
		Assert.False (grid.CanConnect (grid.gameObject, grid.buttons[0], ref connector));
		Assert.False (grid.CanConnect (grid.buttons[4], grid.buttons[5], ref connector));
		Assert.Null (connector);
		Assert.True (grid.CanConnect (grid.buttons[0], grid.buttons[5], ref connector));
		Assert.Equal ("Connector0_5", connector.name);
		grid.GetFigureButtonAt (0, 0).connectors[0].connectorSprite = null;
		Assert.False (grid.CanConnect (grid.buttons[0], grid.buttons[1], ref connector));
	}

	[Fact]
	public void RandomPathsAreWithinBoundsOfOrthogonalNeighboursWithNoCellTwice () {
		GridPathGenerator generator = new GridPathGenerator (GameGrid ());
		for (int i = 0; i < 50; i++) {
			List<Vector2> cells = generator.RandomPath (2, 6).coordinates;
			Assert.InRange (cells.Count, 2, 6);
			// Distinct checks that no cell repeats, and each step must move exactly one cell in x
			// or in y.
			Assert.Equal (cells.Count, cells.Distinct ().Count ());
			for (int j = 1; j < cells.Count; j++) {
				Assert.Equal (1f, Math.Abs (cells[j].x - cells[j - 1].x) + Math.Abs (cells[j].y - cells[j - 1].y));
			}
		}
		Assert.Null (generator.RandomPath (26, 30));
	}

	[Fact]
	public void SolversResolveAndCheckPaths () {
		Grid grid = GameGrid ();
		GridSolverAddition addition = new GridSolverAddition ();
		GridPath path = Path (grid, 3, 5, 2);
		Assert.Equal (10, addition.ResolvePath (path));
		Assert.Equal ("3 + 5 + 2", addition.resolvedPathString);
		Assert.True (addition.PathSatisfiesGoal (path, 10));
		Assert.False (addition.PathSatisfiesGoal (path, 11));
		// operations holds one flag per join between figures: true for addition, false for
		// multiplication.
		Assert.Equal (new[] { true, true }, addition.operations);

		GridSolverMultiplication multiplication = new GridSolverMultiplication ();
		path = Path (grid, 2, 3, 4);
		Assert.Equal (24, multiplication.ResolvePath (path));
		Assert.Equal ("2 x 3 x 4", multiplication.resolvedPathString);
		Assert.True (multiplication.PathSatisfiesGoal (path, 24));
		Assert.False (multiplication.PathSatisfiesGoal (path, 9));
		Assert.Equal (new[] { false, false }, multiplication.operations);

		GridSolverMixed mixed = new GridSolverMixed ();
		// Goals are reached by evaluating left to right, so (2 x 3) + 4 = 10 and (2 + 3) x 4 = 20
		// pass. The value 14, which 2 + 3 x 4 gives only with operator precedence, fails. An empty
		// path meets no goal, not even 0.
		Assert.True (mixed.PathSatisfiesGoal (path, 10));
		Assert.True (mixed.PathSatisfiesGoal (path, 20));
		Assert.False (mixed.PathSatisfiesGoal (path, 14));
		Assert.False (mixed.PathSatisfiesGoal (new GridPath (grid), 0));
		int value = mixed.ResolvePath (path);
		string[] tokens = mixed.resolvedPathString.Split (' ');
		int leftToRight = int.Parse (tokens[0]);
		for (int i = 1; i < tokens.Length; i += 2) {
			leftToRight = tokens[i] == "+" ? leftToRight + int.Parse (tokens[i + 1]) : leftToRight * int.Parse (tokens[i + 1]);
		}
		Assert.Equal (leftToRight, value);
		Assert.True (mixed.PathSatisfiesGoal (path, value));
	}

	[Fact]
	public void DifficultyFollowsModeAndStageWithFallbacks () {
		World.Start ();
		GameManager manager = GameManager.instance;
		int min = 0, max = 0;
		// Addition at stage 0 allows paths of 2 to 3 figures, and at stage 5 paths of 3 to 5.
		// Stage 4 sets goals of 5 to 15, and stage 12 allows figures up to 9.
		manager.PathLength (0, ref min, ref max);
		Assert.Equal ((2, 3), (min, max));
		manager.PathLength (5, ref min, ref max);
		Assert.Equal ((3, 5), (min, max));
		manager.GoalRange (4, ref min, ref max);
		Assert.Equal ((5, 15), (min, max));
		Assert.Equal (5, manager.MaxFigure (4));
		Assert.Equal (9, manager.MaxFigure (12));

		manager.mode = GameMode.MultiplicationMode;
		manager.PathLength (7, ref min, ref max);
		Assert.Equal ((2, 3), (min, max));
		manager.GoalRange (7, ref min, ref max);
		Assert.Equal ((4, 40), (min, max));
		Assert.Equal (6, manager.MaxFigure (7));

		manager.mode = GameMode.MixedMode;
		// With the mixed tables set to null, the fallbacks are paths of 2 to 4, goals of 10 to 100
		// and figures up to 9.
		manager.mixedPathLengths = null;
		manager.mixedMinGoal = null;
		manager.mixedFigures = null;
		manager.PathLength (1, ref min, ref max);
		Assert.Equal ((2, 4), (min, max));
		manager.GoalRange (1, ref min, ref max);
		Assert.Equal ((10, 100), (min, max));
		Assert.Equal (9, manager.MaxFigure (1));

		Assert.Equal (6, manager.MaxFigureCount (9));
		Assert.Equal (int.MaxValue, manager.MaxFigureCount (10));
		manager.figuresMaxOccurrences = null;
		Assert.Equal (int.MaxValue, manager.MaxFigureCount (1));

		Assert.Equal (new[] { "addition", "multiplication", "mixed" }, Enum.GetValues<GameMode> ().Select (GameManager.ModeToIdentifier));
		Assert.Equal ((15, 2100, 3600, 0), (manager.timerDuration, manager.scoreToUnlockMultiplication, manager.scoreToUnlockMixed, manager.score));
		manager.score = 1234;
		Assert.Equal (1234, manager.score);
	}
}
