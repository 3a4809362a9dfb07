/// <summary>
/// Two static classes of leaderboard and achievement ID strings. GPGSIds covers the one-card and
/// three-card modes, and its values are the same strings as the leaderboard and achievement
/// constants in settings.
/// </summary>
public static class GPGSIds {
	public const string leaderboard_three_cards_mode = "GPGS_LEADERBOARD_THREE_CARDS_MODE_ID";
	public const string achievement_master = "GPGS_ACHIEVEMENT_MASTER_ID";
	public const string leaderboard_one_card_mode = "GPGS_LEADERBOARD_ONE_CARD_MODE_ID";
	public const string achievement_welcome = "GPGS_ACHIEVEMENT_WELCOME_ID";
	public const string achievement_one_card_mode = "GPGS_ACHIEVEMENT_ONE_CARD_MODE_ID";
	public const string achievement_three_cards_mode = "GPGS_ACHIEVEMENT_THREE_CARDS_MODE_ID";
	public const string achievement_fast_solitaire = "GPGS_ACHIEVEMENT_FAST_SOLITAIRE_ID";
}
/// <summary>
/// Per-game IDs for spider, klondike and freecell. achievement_welcome and
/// achievement_fast_solitaire reuse member names from GPGSIds but hold different values, so the
/// class name decides which ID a caller gets.
/// </summary>
public static class automagicgoogleconstants {
	public const string leaderboard_spider = "GPGS_LEADERBOARD_SPIDER_ID";
	public const string achievement_welcome = "GPGS_ACHIEVEMENT_WELCOME_MEDAL_ID";
	public const string achievement_klondike_medal = "GPGS_ACHIEVEMENT_KLONDIKE_MEDAL_ID";
	public const string achievement_freecell_medal = "GPGS_ACHIEVEMENT_FREECELL_MEDAL_ID";
	public const string leaderboard_klondike = "GPGS_LEADERBOARD_KLONDIKE_ID";
	public const string achievement_master_medal = "GPGS_ACHIEVEMENT_MASTER_MEDAL_ID";
	public const string achievement_fast_solitaire = "GPGS_ACHIEVEMENT_FAST_SOLITAIRE_MEDAL_ID";
	public const string achievement_spider_medal = "GPGS_ACHIEVEMENT_SPIDER_MEDAL_ID";
	public const string leaderboard_freecell = "GPGS_LEADERBOARD_FREECELL_ID";
}
