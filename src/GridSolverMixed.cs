/*
 * Lets each gap on a path be either plus or times, evaluated strictly left to right with no
 * operator precedence. The goal check searches every combination, while ResolvePath picks one at
 * random, so its result is one reachable value.
 */
using UnityEngine;

public class GridSolverMixed : GridSolver {
    /// <summary>
    /// Depth-first over operator choices, trying times before plus. For figures 2, 3, 4 and goal
    /// 20, it tries 24 and 10 before finding (2 + 3) * 4 = 20.
    /// </summary>
    public bool Evaluate (GridPath path, int currentIndex, int accum, int goal) {
        if (currentIndex == path.coordinates.Count) {
            return accum == goal;
        }

        if (Evaluate (path, currentIndex + 1, accum * path.FigureAtIndex (currentIndex), goal))
            return true;

        return Evaluate (path, currentIndex + 1, accum + path.FigureAtIndex (currentIndex), goal);
    }

    public override bool PathSatisfiesGoal (GridPath path, int goal) {
        if (path.coordinates.Count == 0) {
            return false;
        }

        return Evaluate (path, 1, path.FigureAtIndex (0), goal);
    }

    public override int ResolvePath (GridPath path) {
        resolvedPathString = string.Empty;
		if (path.coordinates.Count <= 1) {
			Debug.LogError ("Not enought coordinates");
		}

		int resolvedPath = path.FigureAtIndex (0);
		resolvedPathString += path.FigureAtIndex(0).ToString ();
        for (int i = 1; i < path.coordinates.Count; i++) {
            if (Random.Range (0, 2) == 0) {
                resolvedPathString += " + " + path.FigureAtIndex (i).ToString ();
				resolvedPath += path.FigureAtIndex (i);
            } else {
                resolvedPathString += " * " + path.FigureAtIndex (i).ToString ();
				resolvedPath *= path.FigureAtIndex (i);
            }
        }

        return resolvedPath;
    }
}
