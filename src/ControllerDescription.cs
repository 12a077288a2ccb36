/// <summary>
/// Lists pad and remote models as named values, with Blank last.
/// </summary>
public enum ControllerDescription
{
    NvidiaController,
    LogitechF710,
    LogitechRumblePad,
    XBOXOne,
    XBOXGeneric,
    XBOX360,
    Afterglow,
    NykoPlaypad,
    NykoPlaypadPro,
    NykoCygnus,
    AndroidTV,
    AndroidTVRemote,
    RazerServal,
    Blank,
}
