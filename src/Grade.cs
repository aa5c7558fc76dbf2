using System.Collections.Generic;

/// <summary>
/// For each mode, the minimum score of each grade above the lowest, in ascending order: entry 0 is
/// the minimum for C.
/// </summary>
[System.Serializable]
public class Grade {
	public List<int> additionMinimums;
	public List<int> multiplicationMinimums;
	public List<int> mixedMinimums;

	List<int> Minimums (GameMode mode) {
		switch (mode) {
			case GameMode.AdditionMode:
				return additionMinimums;
			case GameMode.MultiplicationMode:
				return multiplicationMinimums;
			default:
				return mixedMinimums;
		}
	}

	/// <summary>
	/// The best grade whose minimum the score reaches; the lowest when the mode has no minimums.
	/// </summary>
	public GradeIdentifier IdentifierForScore (int score, GameMode mode) {
		GradeIdentifier identifier = GradeIdentifier.D;
		List<int> minimums = Minimums (mode);

		for (int i = 0; minimums != null && i < minimums.Count; i++) {
			if (score >= minimums[i]) {
				identifier = (GradeIdentifier)(i + 1);
			}
		}

		return identifier;
	}

	public string LabelFromIdentifier (GradeIdentifier identifier) {
		return Localization.instance.Get ("GRADE_" + identifier);
	}

	public static string SpriteNameFromIdentifier (GradeIdentifier identifier) {
		return "grade_" + identifier.ToString ().ToLower ();
	}
}
