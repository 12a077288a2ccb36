/// <summary>
/// Mode held in Config.mode; DataManager files Tutorial under Singleplayer statistics.
/// </summary>
public enum GameDomain
{
    Singleplayer,
    Multiplayer,
    Tutorial,
}
