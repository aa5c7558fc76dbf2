/// <summary>
/// From this stage on, paths are minLength to maxLength cells long.
/// </summary>
[System.Serializable]
public class PathLengthDifficulty {
	public int stage;
	public int minLength;
	public int maxLength;
}
