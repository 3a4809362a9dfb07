/// <summary>
/// Project-wide constants: layout sizes, frame rate, font settings, numeric codes for app states
/// and for pointer and card events, and store, ad and leaderboard identifiers. s_bEasyMode is the
/// only member that can change at runtime.
/// </summary>
public static class settings {
	/// <summary>
	/// The canvas sizes below are in units; at 100 pixels per unit the canvas is 1600 by 768
	/// pixels.
	/// </summary>
	public const float PIXELS_TO_UNITS = 100f;
	public const float CANVAS_WIDTH = 16f;
	public const float CANVAS_HEIGHT = 7.68f;
	public const float EDGEBOARD_X = 2.4f;
	public const float EDGEBOARD_y = 0.8f;
	public const int FRAMERATE = 60;
	public const float FPS_TIME = 16f;
	/// <summary>
	/// True for one card (draw one), false for three cards (draw three).
	/// </summary>
	public static bool s_bEasyMode = true;
	public const string PRIMARY_FONT = @"fonts/arialbd";
	public const string PRIMARY_COLOR_FONT = @"FFFFFFFF";
	public const string PRIMARY_STROKE_COLOR_FONT = @"000000FF";
	public const int STATE_LOADING = 0;
	public const int STATE_MENU = 1;
	public const int STATE_MODEKLONDIKE = 2;
	public const int STATE_GAMEKLONDIKE = 3;
	public const int ON_MOUSE_DOWN = 0;
	public const int ON_MOUSE_UP = 1;
	public const int ON_MOUSE_OVER = 2;
	public const int ON_MOUSE_OUT = 3;
	public const int ON_DRAG_START = 4;
	public const int ON_DRAG_END = 5;
	/// <summary>
	/// Card codes reuse 0 and 1 from the mouse codes, so a code only has meaning together with the
	/// kind of event it belongs to.
	/// </summary>
	public const int ON_CARD_SHOWN = 0;
	public const int ON_CARD_HIDE = 1;
	public const int NULL = -1;
	public const float CARD_DEPTH_OFFSET = 0.01f;
	public const bool GATHER_INFO_ACTIVE = true;
	public const string GAME_NAME = @"klondike";
	public const string GATHER_INFO_API_URL = @"http://your.server.address/";
	public const string MORE_GAMES_LINK = @"https://your.company.store/";
	public const string INAPP_ID_ADFREE = @"adfree";
	public const string ADMOB_BANNER_ID = @"ADMOB_BANNER_ID";
	public const string ADMOB_INTERSTITIAL_ID = @"ADMOB_INTERSTITIAL_ID";
	/// <summary>
	/// These IDs are the same strings as the matching GPGSIds constants.
	/// </summary>
	public const string LEADERBOARD_ID_ONECARD = @"GPGS_LEADERBOARD_ONE_CARD_MODE_ID";
	public const string LEADERBOARD_ID_THREECARDS = @"GPGS_LEADERBOARD_THREE_CARDS_MODE_ID";
	public const string ACHIEVEMENTS_ID_WELCOME = @"GPGS_ACHIEVEMENT_WELCOME_ID";
	public const string ACHIEVEMENTS_ID_ONE_CARD = @"GPGS_ACHIEVEMENT_ONE_CARD_MODE_ID";
	public const string ACHIEVEMENTS_ID_THREECARDS = @"GPGS_ACHIEVEMENT_THREE_CARDS_MODE_ID";
	public const string ACHIEVEMENTS_ID_MASTER = @"GPGS_ACHIEVEMENT_MASTER_ID";
	public const string ACHIEVEMENTS_ID_FAST = @"GPGS_ACHIEVEMENT_FAST_SOLITAIRE_ID";
}
