namespace Floaties.Events
{
    /// <summary>
    /// An item taken by the active player, with the item's colour and the player's own colour.
    /// </summary>
    public class CollectedItemEvent : GameEvent
    {
        public ItemType collectedItem;
        public ItemColour colour;
        public ItemColour playerColour;

        public CollectedItemEvent(ItemType collectedItem, ItemColour colour, ItemColour playerColour)
        {
            this.collectedItem = collectedItem;
            this.colour = colour;
            this.playerColour = playerColour;
        }
    }
}
