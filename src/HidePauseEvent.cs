/*
 * Carries no data; only its type reaches EventManager listeners.
 */
namespace Floaties.Events
{
    public class HidePauseEvent : GameEvent
    {
    }
}
