using UnityEngine;
using Floaties.Events;

/// <summary>
/// The panel offered after a crash: revive, or give up and end the game.
/// </summary>
public class Ressurection : MonoBehaviour
{
    public ExperienceBar experienceBar;

    public void Ressurect()
    {
        gameObject.SetActive(false);
        FindObjectOfType<PlayerManager>().Ressurect();
        EventManager.instance.Raise(new RessurectResultEvent(RessurectState.Ressurect));
    }

    /// <summary>
    /// The run's items become the experience the game-over screen adds.
    /// </summary>
    public void GiveUp()
    {
        gameObject.SetActive(false);
        EventManager.instance.Raise(new RessurectResultEvent(RessurectState.GameOver));
        experienceBar.expAdded = Singleton<DataManager>.Instance.itemsCollectedRun;
        EventManager.instance.Raise(new GameOverEvent());
    }
}
