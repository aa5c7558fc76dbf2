/// <summary>
/// From this stage on, figures go up to maxFigure.
/// </summary>
[System.Serializable]
public class FigureDifficulty {
	public int stage;
	public int maxFigure;
}
