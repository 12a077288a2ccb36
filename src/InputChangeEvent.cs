/*
 * InputVariant raises it, carrying the new input kind, whenever that kind changes.
 */
namespace Floaties.Events
{
    public class InputChangeEvent : GameEvent
    {
        public InputMethod inputMethod;

        public InputChangeEvent(InputMethod inputMethod)
        {
            this.inputMethod = inputMethod;
        }
    }
}
