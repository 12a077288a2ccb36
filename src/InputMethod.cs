/// <summary>
/// Input kinds InputVariant tracks; touch outranks a pad, a pad outranks keys.
/// </summary>
public enum InputMethod
{
    CONTROLLER,
    MOUSEKEYBOARD,
    TOUCH,
}
