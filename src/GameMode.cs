/// <summary>
/// Game modes; Grade reads mixed minimums for any mode other than the first two.
/// </summary>
public enum GameMode {
	AdditionMode,
	MultiplicationMode,
	MixedMode
}
