using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's data: coins, gifts, each character's progress and the statistics per mode.
/// </summary>
public class DataManager : Singleton<DataManager>
{
    public class Statistics
    {
        public int bestScore;
        public int gamesPlayed;
        public int averageScore;
        public int clonesCrashed;
        public int itemsCollected;
        public int questsCompleted;
    }

    public class CharacterData
    {
        public int exp;
        public int level;
    }

    public int balance;
    public int giftsOpened;
    /// <summary>
    /// UTC ticks of the last gift opened; 0 before the first.
    /// </summary>
    public long lastGiftOpened;
    /// <summary>
    /// Items collected in the current run.
    /// </summary>
    public int itemsCollectedRun;

    public Statistics statsSingleplayer = new Statistics();
    public Statistics statsMultiplayer = new Statistics();
    /// <summary>
    /// UTC ticks of the day the daily statistics belong to.
    /// </summary>
    public long statsDay;

    private Statistics singleplayerDaily = new Statistics();
    private Statistics multiplayerDaily = new Statistics();
    private Dictionary<int, CharacterData> characters = new Dictionary<int, CharacterData>();

    public Statistics statsSingleplayerDaily
    {
        get { CheckDay(); return singleplayerDaily; }
    }

    public Statistics statsMultiplayerDaily
    {
        get { CheckDay(); return multiplayerDaily; }
    }

    /// <summary>
    /// Daily statistics start again when the UTC day changes.
    /// </summary>
    private void CheckDay()
    {
        long today = UnbiasedTime.Instance.UtcNow().Date.Ticks;
        if (statsDay != today)
        {
            statsDay = today;
            singleplayerDaily = new Statistics();
            multiplayerDaily = new Statistics();
        }
    }

    /// <summary>
    /// The daily and the all-time statistics of the current mode.
    /// </summary>
    public Statistics[] ModeStatistics()
    {
        if (Config.mode == GameDomain.Multiplayer)
            return new Statistics[] { statsMultiplayerDaily, statsMultiplayer };
        return new Statistics[] { statsSingleplayerDaily, statsSingleplayer };
    }

    public void ItemCollected()
    {
        foreach (Statistics stats in ModeStatistics())
            stats.itemsCollected++;
        itemsCollectedRun++;
    }

    /// <summary>
    /// A character not seen before starts at level 0 with no experience.
    /// </summary>
    public CharacterData getCharactersData(int id)
    {
        CharacterData data;
        if (!characters.TryGetValue(id, out data))
        {
            data = new CharacterData();
            characters[id] = data;
        }
        return data;
    }

    /// <summary>
    /// Adds experience to the current character. Each level costs expNeeded of that level and a
    /// level-up keeps the rest; level 5 is the top, where the overflow is dropped.
    /// </summary>
    public void addEXP(int amount)
    {
        CharacterData data = getCharactersData(MainController.instance.currentCharacter.ID);
        int[] expNeeded = Singleton<RPGManager>.Instance.expNeeded;

        data.exp += amount;
        while (data.level < 5 && data.exp >= expNeeded[data.level])
        {
            data.exp -= expNeeded[data.level];
            data.level++;
        }
        if (data.level == 5)
            data.exp = 0;
    }
}
