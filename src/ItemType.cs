/// <summary>
/// Item kinds used by collectibles, CollectedItemEvent, ItemMagnet and ItemChanger.
/// </summary>
public enum ItemType
{
    Item,
    Coin,
    SoccerBall,
    Debuff,
    FlagEU,
    FlagUK,
}
