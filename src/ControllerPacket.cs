/// <summary>
/// One pad's state in the layout every mapping fills.
/// </summary>
public struct ControllerPacket
{
    public bool butA;
    public bool butB;
    public bool butX;
    public bool butY;
    public bool leftTop;
    public bool rightTop;
    public bool leftAsDown;
    public bool rightAsDown;
    public float leftStickX;
    public float leftStickY;
    public float rightStickX;
    public float rightStickY;
    public bool left;
    public bool right;
    public bool up;
    public bool down;
    public float leftTrigger;
    public float rightTrigger;
    public bool pause;

    /// <summary>
    /// A struct is returned by value, so the result is an independent copy: later writes to either
    /// packet leave the other unchanged.
    /// </summary>
    public ControllerPacket Copy()
    {
        return this;
    }
}
