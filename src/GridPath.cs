/*
 * Pairs a grid with an ordered list of (column, row) coordinates and reads figures along it; the
 * second constructor stores the given list itself, not a copy.
 */
using System.Collections.Generic;
using UnityEngine;

public class GridPath {
	public Grid grid;
	public List<Vector2> coordinates = new List<Vector2>();

	public GridPath(Grid theGrid) {
		grid = theGrid;
	}

	public GridPath (Grid theGrid, List<Vector2> theCoordinates) {
		grid = theGrid;
		coordinates = theCoordinates;
	}

	public int FigureAtIndex (int index) {
		return grid.FigureAt(coordinates[index]);
	}

	public override string ToString () {
		string result = string.Empty;
		
		foreach (Vector2 coordinate in coordinates) {
			result += coordinate.ToString () + ", ";
		}

		return result;
	}
}
