/*
 * Base for the per-mode solvers that test a path against a goal and resolve it.
 */
using System.Collections.Generic;

public abstract class GridSolver {
    public string resolvedPathString;
	public List<bool> operations;

    public abstract bool PathSatisfiesGoal (GridPath path, int goal);
    public abstract int ResolvePath (GridPath path);
}
