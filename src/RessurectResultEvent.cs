/*
 * Raised when the revive panel closes, carrying whether the player revived.
 */
namespace Floaties.Events
{
    public class RessurectResultEvent : GameEvent
    {
        public RessurectState state;

        public RessurectResultEvent(RessurectState state)
        {
            this.state = state;
        }
    }
}
