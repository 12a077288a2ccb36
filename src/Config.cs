/// <summary>
/// Settings shared across scenes for the session.
/// </summary>
public static class Config
{
    public static GameDomain mode = GameDomain.Singleplayer;
    /// <summary>
    /// Coins a character spin costs; the lottery is offered from this balance on.
    /// </summary>
    public static int CharacterSpinPrice = 100;
    /// <summary>
    /// The pad of each multiplayer seat, packed by the lobby; -1 means no pad.
    /// </summary>
    public static int[] playerControllerIDs = new int[] { -1, -1, -1, -1 };
}
