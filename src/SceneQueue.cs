using System.Collections.Generic;

/// <summary>
/// Scenes that the Splash scene loads next, in order.
/// </summary>
public static class SceneQueue
{
    public static List<string> toBeLoaded = new List<string>();
}
