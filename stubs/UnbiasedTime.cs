// Stand-in for the UnbiasedTime plug-in (a clock the player cannot move): the machine's UTC clock.
using System;

public class UnbiasedTime
{
    private static UnbiasedTime instance;
    public static UnbiasedTime Instance { get { return instance ?? (instance = new UnbiasedTime()); } }
    public DateTime UtcNow() { return DateTime.UtcNow; }
}
