/*
 * Raised with no data when a single-player run has no active player left.
 */
namespace Floaties.Events
{
    public class RessurectQueryEvent : GameEvent
    {
    }
}
