/// <summary>
/// Picks which of AbilityDescription's values, duration, trigger amount or effect, its upgrading
/// field names.
/// </summary>
public enum AbilityUpgrading
{
    Duration,
    TriggerNumber,
    Effect,
}
