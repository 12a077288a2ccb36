/// <summary>
/// Names a pad's six analog inputs, matching ControllerPacket's float fields.
/// </summary>
public enum ControllerAnalogs
{
    LEFTX,
    LEFTY,
    RIGHTX,
    RIGHTY,
    LEFTTRIGGER,
    RIGHTTRIGGER,
}
