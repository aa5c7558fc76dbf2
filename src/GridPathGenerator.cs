/*
 * Builds random self-avoiding paths of adjacent cells on a grid. Each attempt starts at a random
 * cell and keeps stepping to a random unvisited horizontal or vertical neighbour, stopping early
 * if it gets boxed in.
 */
using UnityEngine;
using System.Collections.Generic;

public class GridPathGenerator {
	/// <summary>
	/// Indexed [row, column] and reset before every attempt, so cells used by a failed walk become
	/// free again.
	/// </summary>
	bool[,] visited;
	Grid grid;

	public GridPathGenerator (Grid theGrid) {
		grid = theGrid;
	}

	void ClearVisited () {
		visited = new bool[grid.rows, grid.columns];
	}

	/// <summary>
	/// Checks right, left, up and down, keeping only neighbours inside the grid that the current
	/// walk has not visited.
	/// </summary>
	List<Vector2> AvailableNeighbors (Vector2 coordinate) {
		List<Vector2> neighbors = new List<Vector2> ();

		if (coordinate.x < grid.columns - 1 && !visited[(int)(coordinate.y), (int)(coordinate.x + 1)]) {
			neighbors.Add (new Vector2 (coordinate.x + 1, coordinate.y));
		}
		if (coordinate.x > 0 && !visited[(int)(coordinate.y), (int)(coordinate.x - 1)]) {
			neighbors.Add (new Vector2 (coordinate.x - 1, coordinate.y));
		}
		if (coordinate.y < grid.rows - 1 && !visited[(int)(coordinate.y + 1), (int)(coordinate.x)]) {
			neighbors.Add (new Vector2 (coordinate.x, coordinate.y + 1));
		}
		if (coordinate.y > 0 && !visited[(int)(coordinate.y - 1), (int)(coordinate.x)]) {
			neighbors.Add (new Vector2 (coordinate.x, coordinate.y - 1));
		}

		return neighbors;
	}

	// Semirandom greedy path
	public GridPath RandomPath (int minimumLength, int maximumLength) {
		// The upper bound is made inclusive here: min 2 and max 4 give a length of 2, 3 or 4.
		int desiredLength = Random.Range (minimumLength, maximumLength + 1);
        	int numberTries = 10;

        	for (; numberTries > 0; numberTries--) {
			ClearVisited ();
			List<Vector2> path = new List<Vector2> ();
			Vector2 firstCoordinate = grid.RandomCoordinate();

			visited [(int)firstCoordinate.y, (int)firstCoordinate.x] = true;
			path.Add (firstCoordinate);

			while (path.Count < desiredLength) {
				Vector2 current = path [path.Count - 1];
				List<Vector2> available = AvailableNeighbors (current);

				if (available.Count == 0) {
					break;
				}

				int randomIndex = Random.Range (0, available.Count);
				Vector2 chosenNeighbor = available [randomIndex];

				visited [(int)chosenNeighbor.y, (int)chosenNeighbor.x] = true;
				path.Add (chosenNeighbor);
			}

			// A walk that got stuck short is discarded; after ten failed attempts the method
			// returns null, so callers must handle that.
			if (path.Count == desiredLength) {
				return new GridPath (grid, path);
			}
		}

		return null;
    	}
}
