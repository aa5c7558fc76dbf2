using UnityEngine;

/// <summary>
/// A neighbouring button, and the sprite drawn between the two when they are linked.
/// </summary>
[System.Serializable]
public class ConnectorDescriptor {
	public GameObject figureSprite;
	public GameObject connectorSprite;
}
