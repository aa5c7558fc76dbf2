/// <summary>
/// From the lowest grade to the best.
/// </summary>
public enum GradeIdentifier {
	D,
	C,
	B,
	A,
	S
}
