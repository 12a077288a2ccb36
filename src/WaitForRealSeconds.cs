using UnityEngine;

/// <summary>
/// Waits the given seconds of unscaled time, so it runs on while the game is paused.
/// </summary>
public class WaitForRealSeconds : CustomYieldInstruction
{
    private float endTime;

    public WaitForRealSeconds(float seconds)
    {
        endTime = Time.unscaledTime + seconds;
    }

    public override bool keepWaiting
    {
        get { return Time.unscaledTime < endTime; }
    }
}
