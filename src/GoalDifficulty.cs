/// <summary>
/// From this stage on, goals are drawn between minimumGoal and maximumGoal.
/// </summary>
[System.Serializable]
public class GoalDifficulty {
	public int stage;
	public int minimumGoal;
	public int maximumGoal;
}
