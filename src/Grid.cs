/*
 * Owns a rows-by-columns board of GridButton objects, stored row-major in buttons, and lets
 * callers read, set, count and randomize the figure in each cell. Vector2 coordinates use x for
 * the column and y for the row. New figures come from GameManager.RandomFigure, which checks this
 * grid's counts against per-figure caps. Because of ExecuteInEditMode, Awake fills the board with
 * stage 1 figures in the editor as well as in play.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("Torlevik/Gameplay Grid")]
[ExecuteInEditMode]
public class Grid : MonoBehaviour {
	public int rows;
	public int columns;

	public List<GameObject> buttons;

	private void Awake() {
		RandomizeGrid (1);
	}

	/// <summary>
	/// Row-major lookup: in a grid with 4 columns, row 2, column 1 is buttons[9].
	/// </summary>
	public GridButton GetFigureButtonAt (int row, int column) { return buttons[row * columns + column].GetComponent<GridButton>(); }
	public GridButton GetFigureButtonAt (Vector2 coordinate) { return GetFigureButtonAt((int)(coordinate.y), (int)(coordinate.x)); }

	public int FigureAt (int row, int column) { return GetFigureButtonAt (row, column).Figure(); }
	public int FigureAt (Vector2 coordinate) { return FigureAt ((int)(coordinate.y), (int)(coordinate.x)); }

	public void SetFigureAt (int row, int column, int figure) { GetFigureButtonAt (row, column).UpdateFigure (figure); }
	public void SetFigureAt (Vector2 coordinate, int figure) { SetFigureAt ((int)(coordinate.y), (int)(coordinate.x), figure); }

	public int RandomFigure (int stage) {
		return GameManager.instance.RandomFigure (this, stage);
	}

	public Vector2 RandomCoordinate () {
		int randomColumn = Random.Range (0, columns);
		int randomRow = Random.Range (0, rows);

		return new Vector2 (randomColumn, randomRow);
	}

	void RandomizeGrid (int stage) {
		for (int i = 0; i < rows; i++) {
			for (int j = 0; j < columns; j++) {
				SetFigureAt (i, j, RandomFigure (stage));
			}
		}
	}

	/// <summary>
	/// Only the cells on the path get new figures, and each draw sees the counts left by the
	/// previous one.
	/// </summary>
	public void RandomizeOnPath (GridPath path, int stage) {
		foreach (Vector2 coordinate in path.coordinates) {
			SetFigureAt (coordinate, RandomFigure (stage));
		}
	}

	public override string ToString() {
		string result = string.Empty;

		// Rows are printed from the highest index down, one line per row, with each value followed
		// by a comma.
		for (int i = rows - 1; i >= 0; i--) {
			string row = string.Empty;
			for (int j = 0; j < columns; j++) {
				row += FigureAt (i, j).ToString () + ", ";
			}
			result += row + '\n';
		}

		return result;
	}

	public int CountFigure (int figure) {
		int result = 0;

		for (int i = 0; i < rows; i++) {
			for (int j = 0; j < columns; j++) {
				if (FigureAt (i, j) == figure) {
					result++;
				}
			}
		}

		return result;
	}

	/// <summary>
	/// A null from counts as connectable. connector is set only when a descriptor on the from
	/// button names the to object and has a connector sprite; otherwise it keeps its old value.
	/// </summary>
	public bool CanConnect (GameObject from, GameObject to, ref GameObject connector) {
		if (from == null) {
			return true;
		}

		GridButton fromButton = from.GetComponent<GridButton> ();

		if (!fromButton) {
			return false;
		}

		foreach (ConnectorDescriptor descriptor in fromButton.connectors) {
			if (descriptor.figureSprite == to && descriptor.connectorSprite != null) {
				connector = descriptor.connectorSprite;
				return true;
			}
		}

		return false;
	}
}
