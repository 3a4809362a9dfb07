/*
 * PlayerPrefs key names. DataProvider stores unlocked indexes as a comma list, currency as a float
 * and the bonus time as a string of seconds.
 */
using UnityEngine;

public class SavedPram
{
	public const string UNLOCKED_INDEXES = "UNLOCKED_INDEXES";
	public const string CURRENCY_AMOUNT = "CURRENCY_AMOUNT";
	public const string DAILY_BONUS_LAST_COLLECT_TIME = "DAILY_BONUS_LAST_COLLECT_TIME";
	public const string LAST_NOTIFICATION_TIME = "LAST_NOTIFICATION_TIME";
	public const string HIGHSCORE = "HIGHSCORE";
}
