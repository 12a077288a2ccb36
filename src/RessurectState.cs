/// <summary>
/// How the revive panel closed: the player revived, or gave up.
/// </summary>
public enum RessurectState
{
    Ressurect,
    GameOver,
}
