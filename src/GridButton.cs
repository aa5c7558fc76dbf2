using UnityEngine;
using System.Collections.Generic;

public class GridButton : MonoBehaviour {
	public UILabel label;
	public List<ConnectorDescriptor> connectors = new List<ConnectorDescriptor> ();

	private int figure;

	public int Figure () {
		return figure;
	}

	/// <summary>
	/// The figure is shown on the button's label too.
	/// </summary>
	public void UpdateFigure (int newFigure) {
		figure = newFigure;
		label.text = figure.ToString ();
	}
}
