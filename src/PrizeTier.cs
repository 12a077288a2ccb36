/// <summary>
/// The gift tiers; each value is the number of coins the tier pays.
/// </summary>
public enum PrizeTier
{
    Small = 20,
    Medium = 50,
    Large = 100,
}
