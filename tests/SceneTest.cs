using System.Globalization;
using StandIn;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a clean scene: the engine, the stand-ins and the game's static settings.
/// </summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Host.Reset();
        Random.InitState(1);
        Config.mode = GameDomain.Singleplayer;
        Config.playerControllerIDs = new[] { -1, -1, -1, -1 };
        InputVariant.variant = InputMethod.CONTROLLER;
        PlayerManager.distanceTraveled = 0;
        SceneQueue.toBeLoaded.Clear();
        LocalizationManager.instance.SetLang("en");
    }
}
