/*
 * Holds the server path in a lazily found singleton: the first read of instance searches the scene
 * for a ConnectionManager and, when there is none, adds one to a new object that is kept across
 * loads.
 */
using UnityEngine;

/// <summary>
/// Scene-wide singleton that holds the server's address, ending with a slash.
/// </summary>
public class ConnectionManager : MonoBehaviour {
	private static ConnectionManager _connectionManagerInstance;

	public string phpServerPath;

	public static ConnectionManager instance {
		get {
			if (_connectionManagerInstance == null) {
				_connectionManagerInstance = FindObjectOfType(typeof(ConnectionManager)) as ConnectionManager;

				if (_connectionManagerInstance == null) {
					GameObject singleton = new GameObject ("_ConnectionManager");
					DontDestroyOnLoad (singleton);
					_connectionManagerInstance = singleton.AddComponent<ConnectionManager>();
				}
			}
			return _connectionManagerInstance;
		}
	}
}
