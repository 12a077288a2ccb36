/// <summary>
/// Colours carried by CollectedItemEvent, for the item and for the player.
/// </summary>
public enum ItemColour
{
    Blue,
    Green,
    Red,
    Yellow,
    Rainbow,
}
