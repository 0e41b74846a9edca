/// <summary>
/// Groups the string keys for achievements and one leaderboard as constants, so callers name them
/// instead of repeating literals. In the code shown, MainMenuUiController.AddDiamonds passes the
/// three collect-diamonds keys to GPSAdapter.instance.IncrementAchievement with the number of
/// diamonds added. PlayerMenuController passes the two unlock-heroes keys with a step of 1 after
/// each hero it sells. The class holds no state and no logic.
/// </summary>
public static class GPSID
{	
	public const string achievement_score_30_points = "ACHIEVEMENT_SCORE_30_POINTS_ID";

	public const string achievement_unlock_10_heroes = "ACHIEVEMENT_UNLOCK_10_HEROES_ID";

	public const string achievement_play_20_games = "ACHIEVEMENT_PLAY_20_GAMES_ID";

	public const string achievement_unlock_5_bows = "ACHIEVEMENT_UNLOCK_5_BOWS_ID";

	public const string achievement_score_20_points = "ACHIEVEMENT_SCORE_20_POINTS_ID";

	public const string achievement_play_5_games = "ACHIEVEMENT_PLAY_5_GAMES_ID";

	/// <summary>
	/// Advances by the same amount as the 100 and 10000 variants, since AddDiamonds increments all
	/// three on every call.
	/// </summary>
	public const string achievement_collect_5_diamonds = "ACHIEVEMENT_COLLECT_5_DIAMONDS_ID";

	public const string achievement_score_100_points = "ACHIEVEMENT_SCORE_100_POINTS_ID";

	public const string achievement_unlock_10_bows = "ACHIEVEMENT_UNLOCK_10_BOWS_ID";

	public const string achievement_shoot_50_arrows = "ACHIEVEMENT_SHOOT_50_ARROWS_ID";

	public const string achievement_score_10000_points = "ACHIEVEMENT_SCORE_10000_POINTS_ID";

	public const string achievement_shoot_10000_arrows = "ACHIEVEMENT_SHOOT_10000_ARROWS_ID";

	public const string achievement_collect_10000_diamonds = "ACHIEVEMENT_COLLECT_10000_DIAMONDS_ID";

	public const string achievement_play_100_games = "ACHIEVEMENT_PLAY_100_GAMES_ID";

	/// <summary>
	/// The only key whose name and value begin with leaderboard rather than achievement.
	/// </summary>
	public const string leaderboard_score = "LEADERBOARD_SCORE_ID";

	public const string achievement_play_1000_games = "ACHIEVEMENT_PLAY_1000_GAMES_ID";

	public const string achievement_shoot_1000_arrows = "ACHIEVEMENT_SHOOT_1000_ARROWS_ID";

	public const string achievement_score_10_points = "ACHIEVEMENT_SCORE_10_POINTS_ID";

	public const string achievement_play_10000_games = "ACHIEVEMENT_PLAY_10000_GAMES_ID";

	public const string achievement_unlock_5_heroes = "ACHIEVEMENT_UNLOCK_5_HEROES_ID";

	public const string achievement_shoot_5_arrows = "ACHIEVEMENT_SHOOT_5_ARROWS_ID";

	public const string achievement_collect_100_diamonds = "ACHIEVEMENT_COLLECT_100_DIAMONDS_ID";

	public const string achievement_score_50_points = "ACHIEVEMENT_SCORE_50_POINTS_ID";

	public const string achievement_score_40_points = "ACHIEVEMENT_SCORE_40_POINTS_ID";	
}
