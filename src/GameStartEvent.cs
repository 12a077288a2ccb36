/*
 * Raised by MainController.StartGame; carries no data, only its type.
 */
namespace Floaties.Events
{
    public class GameStartEvent : GameEvent
    {
    }
}
