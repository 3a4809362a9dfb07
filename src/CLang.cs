/// <summary>
/// Texts shown to the player.
/// </summary>
public static class CLang {
    public const string TEXT_HELP1_PAGE2 = "CONGRATULATIONS!";
}
