/*
 * Carries no data; EventManager delivers it to listeners by type alone.
 */
namespace Floaties.Events
{
    public class GameOverEvent : GameEvent
    {
    }
}
