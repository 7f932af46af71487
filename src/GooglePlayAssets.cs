/// <summary>
/// String constants for the identifiers of five test achievements and one high-score leaderboard,
/// each a fixed compile-time value.
/// </summary>
public static class GooglePlayAssets {
	public const string achievement_test5 = "ACHIEVEMENT_TEST5_ID";
	public const string leaderboard_highscores = "LEADERBOARD_HIGHSCORES_ID";
	public const string achievement_test1 = "ACHIEVEMENT_TEST1_ID";
	public const string achievement_test2 = "ACHIEVEMENT_TEST2_ID";
	public const string achievement_test3 = "ACHIEVEMENT_TEST3_ID";
	public const string achievement_test4 = "ACHIEVEMENT_TEST4_ID";
}
