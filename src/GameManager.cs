/*
 * Holds the game's session state (mode, player pseudo, score, timer and the scores that unlock the
 * multiplication and mixed modes) in one shared component, along with per-mode difficulty tables
 * set in the inspector. Awake copies the plain inspector defaults into the ObscuredInt-backed
 * properties and resets the score. Each difficulty query first picks the list for the current
 * mode, then the entry for the given stage. When no entry is found, it logs an error and falls
 * back to fixed values. Grid calls RandomFigure to fill cells, and the static helpers turn a mode
 * into a server identifier or a localized caption.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameManager : MonoBehaviour {

	private static GameManager _gameManagerInstance;

	/// <summary>
	/// Read and written only through the timerDuration property, whose setter wraps each new value
	/// in a fresh ObscuredInt.
	/// </summary>
	public ObscuredInt timerDurationObscured;
	
	public GameMode mode;

	public string pseudo;

    /// <summary>
    /// Backing store for score, reached only through its int property.
    /// </summary>
    private ObscuredInt scoreObscured;

    public bool scoreBeaten = false;

	public int goodAnswers = 0;

	public List<GoalDifficulty> additionMinGoal;
	public List<PathLengthDifficulty> additionPathLengths;
    public List<FigureDifficulty> additionFigures;

    /// <summary>
    /// Copied once into the matching obscured property, in Awake.
    /// </summary>
    public int initialTimerDuration = 15;

    public ObscuredInt scoreToUnlockMultiplicationObscured;
   	public int multiplicationUnlockScore = 2100;

    public List<GoalDifficulty> multiplicationMinGoal;
	public List<PathLengthDifficulty> multiplicationPathLengths;
    public List<FigureDifficulty> multiplicationFigures;

    public ObscuredInt scoreToUnlockMixedObscured;
    public int mixedUnlockScore = 3600;

    public List<GoalDifficulty> mixedMinGoal;
	public List<PathLengthDifficulty> mixedPathLengths;
    public List<FigureDifficulty> mixedFigures;

	/// <summary>
	/// Indexed by figure minus one in MaxFigureCount: entry 0 caps how many 1s the grid may hold,
	/// and entry 8 caps the 9s.
	/// </summary>
	public List<int> figuresMaxOccurrences;

	public Grade grade = new Grade();
	
	public List<AudioClip> selectClips;
	public AudioClip selectBackClip;
	public AudioClip failureClip;
	public AudioClip successClip;
	public AudioClip timerAlarmBipClip;
	public AudioClip timerAlarmAlternateBipClip;
	public AudioClip timerAlarmEndClip;

	public int leaderboardId;
	public LeaderboardMode leaderboardMode;

	public bool soundMuted;

	public int timerDuration {
		get { return timerDurationObscured.plainValue; }
		set { timerDurationObscured = new ObscuredInt(value); }
	}

	public int score {
		get { return scoreObscured.plainValue; }
		set { scoreObscured = new ObscuredInt(value); }
	}

	public int scoreToUnlockMultiplication {
		get { return scoreToUnlockMultiplicationObscured.plainValue; }
		set { scoreToUnlockMultiplicationObscured = new ObscuredInt(value); }
	}

	public int scoreToUnlockMixed {
		get { return scoreToUnlockMixedObscured.plainValue; }
		set { scoreToUnlockMixedObscured = new ObscuredInt(value); }
	}

	/// <summary>
	/// Returns the GameManager already in the scene. If there is none, it creates a _GameManager
	/// object kept across scene loads. Either way, the component is cached for later calls.
	/// </summary>
	public static GameManager instance {
		get {
			if (_gameManagerInstance == null) {
				_gameManagerInstance = FindObjectOfType(typeof(GameManager)) as GameManager;
				
				if (_gameManagerInstance == null) {
					GameObject singleton = new GameObject ("_GameManager");
					DontDestroyOnLoad (singleton);
					_gameManagerInstance = singleton.AddComponent<GameManager>();
				}
			}
			return _gameManagerInstance;
		}
	}

	void Awake () {
		timerDuration = initialTimerDuration;
		scoreToUnlockMultiplication = multiplicationUnlockScore;
        scoreToUnlockMixed = mixedUnlockScore;
        score = 0;
		FlurryWrapper.InitSDK();
	}
	
	/// <summary>
	/// Assumes entries are sorted by stage and returns the last entry whose successor starts above
	/// the given stage. With stages 1, 5 and 10, stage 7 stops at i = 2 and returns 1, stage 12
	/// runs past the end and returns 2, and stage 0 still returns 0. A null list gives -1, and so
	/// does an empty one, since Count - 1 is then -1.
	/// </summary>
	int PathLengthDifficultyIndex (int stage, List<PathLengthDifficulty> list) {
        if (list == null) return -1;
        
		for (int i = 1; i < list.Count; i++) {
			if (list[i].stage > stage) {
                return i - 1;
			}
        }
        
		return list.Count - 1;
    }
	
	/// <summary>
	/// Chooses the path-length table for the current mode; any other mode gives null, which the
	/// index lookup turns into -1.
	/// </summary>
	List<PathLengthDifficulty> PathLengthDifficulty () {
		switch (mode) {
			case GameMode.AdditionMode:
				return instance.additionPathLengths;
			case GameMode.MultiplicationMode:
				return instance.multiplicationPathLengths;
			case GameMode.MixedMode:
				return instance.mixedPathLengths;
			default:
				return null;
		}
	}

	/// <summary>
	/// Writes through the ref parameters; when no table entry applies, it logs an error and falls
	/// back to lengths 2 to 4.
	/// </summary>
	public void PathLength (int stage, ref int minLength, ref int maxLength) {
		List<PathLengthDifficulty> difficulty = PathLengthDifficulty ();
		int index = PathLengthDifficultyIndex (stage, difficulty);
		
		if (index != -1) {
			minLength = difficulty[index].minLength;
			maxLength = difficulty[index].maxLength;
		} else {
			minLength = 2;
			maxLength = 4;
			Debug.LogError ("No difficulty set for stage " + stage);
		}
	}

    /// <summary>
    /// Same stage lookup as PathLengthDifficultyIndex, applied to the goal table.
    /// </summary>
    int GoalDifficultyIndex (int stage, List<GoalDifficulty> list) {
        if (list == null) return -1;

		for (int i = 1; i < list.Count; i++) {
			if (list[i].stage > stage) {
                return i - 1;
			}
        }

        return list.Count - 1;
    }
	
	List<GoalDifficulty> GoalDifficulty () {
		switch (mode) {
			case GameMode.AdditionMode:
				return instance.additionMinGoal;
			case GameMode.MultiplicationMode:
				return instance.multiplicationMinGoal;
			case GameMode.MixedMode:
				return instance.mixedMinGoal;
			default:
				return null;
		}
	}

    /// <summary>
    /// The fallback goal range is 10 to 100, used when the mode has no table or the table is empty.
    /// </summary>
    public void GoalRange (int stage, ref int minimumGoal, ref int maximumGoal) {
		List<GoalDifficulty> difficulty = GoalDifficulty ();
        int index = GoalDifficultyIndex (stage, difficulty);

        if (index != -1) {
			minimumGoal = difficulty[index].minimumGoal;
			maximumGoal = difficulty[index].maximumGoal;
        } else {
            Debug.LogError ("No difficulty set for stage " + stage);
            minimumGoal = 10;
            maximumGoal = 100;
        }
    }
	
	/// <summary>
	/// Same stage lookup again, for the figure table.
	/// </summary>
	int FigureDifficultyIndex (int stage, List<FigureDifficulty> list) {
        if (list == null) return -1;
        
		for (int i = 1; i < list.Count; i++) {
			if (list[i].stage > stage) {
                return i - 1;
			}
        }
        
		return list.Count - 1;
    }
	
	List<FigureDifficulty> FigureDifficulty () {
		switch (mode) {
			case GameMode.AdditionMode:
				return instance.additionFigures;
			case GameMode.MultiplicationMode:
				return instance.multiplicationFigures;
			case GameMode.MixedMode:
				return instance.mixedFigures;
			default:
				return null;
		}
	}

    /// <summary>
    /// Returns the largest figure allowed at this stage, or 9 when no table entry applies.
    /// </summary>
    public int MaxFigure (int stage) {
		List<FigureDifficulty> difficulty = FigureDifficulty ();
        int index = FigureDifficultyIndex (stage, difficulty);

		if (index != -1) {
			return difficulty[index].maxFigure;
		} else {
            Debug.LogError ("No difficulty set for stage " + stage);
            return 9;
		}
	}

	/// <summary>
	/// Returns int.MaxValue, meaning no cap, when the list is missing or shorter than the figure.
	/// </summary>
	public int MaxFigureCount (int figure) {
		if (figuresMaxOccurrences == null || figure > figuresMaxOccurrences.Count) {
			Debug.LogError ("Figures Max occurences not set");
			return int.MaxValue;
		}

		return figuresMaxOccurrences[figure - 1];
	}

	public int RandomFigure (Grid grid, int stage) {
		// Random.Range with int bounds excludes the upper one, so figures run from 1 to maxValue -
		// 1. A MaxFigure of 6 gives 1 to 6, and any value of 9 or more is held to 1 to 9.
		int maxValue = Mathf.Min (10, MaxFigure (stage) + 1);
		int figure;

		// Redraws while one more copy would exceed that figure's cap. The count covers the whole
		// grid as it stands, including the cell about to be overwritten.
		do {
			figure = Random.Range (1, maxValue);
		} while (1 + grid.CountFigure (figure) > MaxFigureCount (figure));

        return figure;
    }

	/// <summary>
	/// Lowercase identifier that SendScore sends to the score server; null for any other mode.
	/// </summary>
	public static string ModeToIdentifier (GameMode gameMode) {
		switch (gameMode) {
			case GameMode.AdditionMode:
				return "addition";
			case GameMode.MultiplicationMode:
				return "multiplication";
			case GameMode.MixedMode:
				return "mixed";
			default:
				return null;
		}
	}

	/// <summary>
	/// Localized display name for the mode, looked up by key on each call.
	/// </summary>
	public static string ModeToCaption (GameMode gameMode) {
		switch (gameMode) {
			case GameMode.AdditionMode:
				return Localization.instance.Get ("GAME_MODE_CAPTION_ADDITION");
			case GameMode.MultiplicationMode:
				return Localization.instance.Get ("GAME_MODE_CAPTION_MULTIPLICATION");
			case GameMode.MixedMode:
				return Localization.instance.Get ("GAME_MODE_CAPTION_MIXED");
			default:
				return null;
		}
	}
}
