/// <summary>
/// Names a pad's thirteen buttons, one for each bool field of ControllerPacket.
/// </summary>
public enum ControllerButtons
{
    LAS_BUTTON,
    RAS_BUTTON,
    BUTX,
    BUTY,
    BUTA,
    BUTB,
    UP,
    DOWN,
    LEFT,
    RIGHT,
    LEFTTOP,
    RIGHTTOP,
    PAUSE,
}
