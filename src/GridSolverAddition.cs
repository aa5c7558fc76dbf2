/*
 * Treats a path as the sum of its figures. PathSatisfiesGoal records one true in operations per
 * plus sign, and ResolvePath also builds the text, such as 3 + 5 + 2 for a total of 10.
 */
using UnityEngine;
using System.Collections.Generic;

public class GridSolverAddition : GridSolver {
    public override bool PathSatisfiesGoal (GridPath path, int goal) {
		operations = new List<bool> ();
        int sum = path.FigureAtIndex (0);
        for (int i = 1; i < path.coordinates.Count; i++) {
            sum += path.FigureAtIndex (i);
			operations.Add (true);
        }

        return sum == goal;
    }

    public override int ResolvePath (GridPath path) {
        resolvedPathString = string.Empty;
		int resolvedPath = 0;

        for (int i = 0; i < path.coordinates.Count; i++) {
			resolvedPath += path.FigureAtIndex(i);
            resolvedPathString += path.FigureAtIndex(i).ToString ();
			if (i != path.coordinates.Count - 1) {
				resolvedPathString += " + ";
			}
        }

        return resolvedPath;
    }
}
