/// <summary>
/// Base of the events raised through EventManager.
/// </summary>
public class GameEvent
{
}
