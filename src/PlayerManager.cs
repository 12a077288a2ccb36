using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Floaties.Events;

/// <summary>
/// Runs the players through a game: the distance travelled, their speed, crashes and the score.
/// </summary>
public class PlayerManager : MonoBehaviour
{
    public static float distanceTraveled;

    public float speed = 5;

    protected bool running;
    protected int crashes;
    private Player lastCrashed;

    protected virtual void OnEnable()
    {
        EventManager.instance.AddListener<GameStartEvent>(OnGameStarted);
        EventManager.instance.AddListener<CollectedItemEvent>(OnItemCollected);
    }

    protected virtual void OnDisable()
    {
        EventManager.instance.RemoveListener<GameStartEvent>(OnGameStarted);
        EventManager.instance.RemoveListener<CollectedItemEvent>(OnItemCollected);
    }

    protected virtual void OnGameStarted(GameStartEvent e)
    {
        distanceTraveled = 0;
        crashes = 0;
        running = true;
        Singleton<DataManager>.Instance.itemsCollectedRun = 0;
    }

    /// <summary>
    /// Each coin the active player takes pays 1 coin.
    /// </summary>
    void OnItemCollected(CollectedItemEvent e)
    {
        if (e.collectedItem == ItemType.Coin)
            Singleton<CoinManager>.Instance.AddAmount(1);
    }

    void Update()
    {
        if (running)
            distanceTraveled += speed * Time.deltaTime;
    }

    public IEnumerator Faster(float step)
    {
        speed += step;
        yield break;
    }

    public IEnumerator Slower(float step)
    {
        speed -= step;
        yield break;
    }

    protected List<Player> ActivePlayers()
    {
        return FindObjectsOfType<Player>().Where(p => p.active).ToList();
    }

    public Transform GetActivePlayer()
    {
        Player player = ActivePlayers().FirstOrDefault();
        return player != null ? player.transform : null;
    }

    /// <summary>
    /// With no active player left the run stops, and the player is offered a resurrection.
    /// </summary>
    public virtual void PlayerCrashed(Player player)
    {
        player.active = false;
        lastCrashed = player;
        crashes++;
        if (ActivePlayers().Count == 0)
        {
            running = false;
            EventManager.instance.Raise(new HidePauseEvent());
            EventManager.instance.Raise(new RessurectQueryEvent());
        }
    }

    public void Ressurect()
    {
        lastCrashed.active = true;
        running = true;
    }

    /// <summary>
    /// Saves this run, scored by the distance travelled, into the mode's daily and all-time statistics.
    /// </summary>
    public void SaveScore()
    {
        int score = (int)distanceTraveled;
        foreach (DataManager.Statistics stats in Singleton<DataManager>.Instance.ModeStatistics())
        {
            stats.averageScore = (stats.averageScore * stats.gamesPlayed + score) / (stats.gamesPlayed + 1);
            stats.gamesPlayed++;
            stats.bestScore = Mathf.Max(stats.bestScore, score);
            stats.clonesCrashed += crashes;
        }
    }
}
