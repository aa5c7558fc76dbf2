/// <summary>
/// The two leaderboard modes, AllTime having value zero.
/// </summary>
public enum LeaderboardMode {
	AllTime,
	Weekly
}
