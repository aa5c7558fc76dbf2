using UnityEngine;

/// <summary>
/// Keeps its int masked by a random key of its own, so the plain value never sits in memory.
/// </summary>
[System.Serializable]
public struct ObscuredInt {
	private int key;
	private int hiddenValue;

	public ObscuredInt (int value) {
		key = Random.Range (1, int.MaxValue);
		hiddenValue = value ^ key;
	}

	public int plainValue {
		get { return hiddenValue ^ key; }
	}
}
