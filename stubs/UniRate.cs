// Stand-in for the UniRate plug-in (the store's rating prompt): records and prints the ask.
using System;

public class UniRate
{
    private static UniRate instance;
    public static UniRate Instance { get { return instance ?? (instance = new UniRate()); } }
    public bool ratedThisVersion;
    public int rateRequests;

    public void RateIfNetworkAvailable()
    {
        rateRequests++;
        Console.WriteLine("[UniRate] ask the player to rate the game");
    }
}
