/// <summary>
/// An ability's values at one level, as RPGManager.GetAbility reads them from the table.
/// </summary>
public class AbilityDescription
{
    public AbilityCategory category;
    public AbilityUpgrading upgrading;
    public float duration;
    public float triggerAmount;
    public float effect;
}
