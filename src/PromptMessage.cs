/*
 * User-facing texts; GAME_UNLOCKED takes the game name as its {0} argument.
 */
using UnityEngine;

public class PromptMessage
{
	public const string NOT_ENOUGH_COINS_TO_UNLOCK = "Not enough coins to unlock the game";
	public const string GAME_UNLOCKED = "{0} game is unlocked";
}
