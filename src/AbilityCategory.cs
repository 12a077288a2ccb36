/// <summary>
/// The kinds of ability an AbilityDescription can name in its category field.
/// </summary>
public enum AbilityCategory
{
    Magnet,
    ItemChanger,
    CoinChanger,
}
