/*
 * Treats a path as the product of its figures. PathSatisfiesGoal records one false in operations
 * per gap, and ResolvePath starts from 1 and builds text such as 2 x 3 x 4 for 24.
 */
using UnityEngine;
using System.Collections.Generic;

public class GridSolverMultiplication : GridSolver {
    public override bool PathSatisfiesGoal (GridPath path, int goal) {
		operations = new List<bool> ();
        int product = path.FigureAtIndex (0);
        for (int i = 1; i < path.coordinates.Count; i++) {
            product *= path.FigureAtIndex (i);
			operations.Add (false);
        }

        return product == goal;
    }

    public override int ResolvePath (GridPath path) {
        resolvedPathString = string.Empty;
		int resolvedPath = 1;
		
        for (int i = 0; i < path.coordinates.Count; i++) {
            resolvedPath *= path.FigureAtIndex(i);
            resolvedPathString += path.FigureAtIndex(i).ToString ();
			if (i != path.coordinates.Count - 1) {
				resolvedPathString += " x ";
			}
        }

		return resolvedPath;
    }
}
