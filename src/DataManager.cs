using UnityEngine;

/// <summary>
/// The player's data: coins, gifts, each character's progress and the statistics per mode. Each
/// value is kept in EncryptedPlayerPrefs, so a new DataManager, after a scene load, reads what the
/// last one stored.
/// </summary>
public class DataManager : Singleton<DataManager>
{
    /// <summary>
    /// Values stored under their own key.
    /// </summary>
    public abstract class Stored
    {
        private readonly string key;

        protected Stored(string key) { this.key = key; }

        protected int Get(string name) { return EncryptedPlayerPrefs.GetInt(key + "." + name); }

        protected void Set(string name, int value) { EncryptedPlayerPrefs.SetInt(key + "." + name, value); }
    }

    public class Statistics : Stored
    {
        public Statistics(string key) : base(key) { }

        public int bestScore { get { return Get("bestScore"); } set { Set("bestScore", value); } }
        public int gamesPlayed { get { return Get("gamesPlayed"); } set { Set("gamesPlayed", value); } }
        public int averageScore { get { return Get("averageScore"); } set { Set("averageScore", value); } }
        public int clonesCrashed { get { return Get("clonesCrashed"); } set { Set("clonesCrashed", value); } }
        public int itemsCollected { get { return Get("itemsCollected"); } set { Set("itemsCollected", value); } }
        public int questsCompleted { get { return Get("questsCompleted"); } set { Set("questsCompleted", value); } }

        public void Clear()
        {
            bestScore = gamesPlayed = averageScore = clonesCrashed = itemsCollected = questsCompleted = 0;
        }
    }

    public class CharacterData : Stored
    {
        public CharacterData(int id) : base("character" + id) { }

        public int exp { get { return Get("exp"); } set { Set("exp", value); } }
        public int level { get { return Get("level"); } set { Set("level", value); } }
    }

    public int balance
    {
        get { return EncryptedPlayerPrefs.GetInt("balance"); }
        set { EncryptedPlayerPrefs.SetInt("balance", value); }
    }

    public int giftsOpened
    {
        get { return EncryptedPlayerPrefs.GetInt("giftsOpened"); }
        set { EncryptedPlayerPrefs.SetInt("giftsOpened", value); }
    }

    /// <summary>
    /// UTC ticks of the last gift opened; 0 before the first.
    /// </summary>
    public long lastGiftOpened
    {
        get { return long.Parse(EncryptedPlayerPrefs.GetString("lastGiftOpened", "0")); }
        set { EncryptedPlayerPrefs.SetString("lastGiftOpened", value.ToString()); }
    }

    /// <summary>
    /// Items collected in the current run; not stored.
    /// </summary>
    public int itemsCollectedRun;

    public Statistics statsSingleplayer = new Statistics("statsSingleplayer");
    public Statistics statsMultiplayer = new Statistics("statsMultiplayer");

    /// <summary>
    /// UTC ticks of the day the daily statistics belong to.
    /// </summary>
    public long statsDay
    {
        get { return long.Parse(EncryptedPlayerPrefs.GetString("statsDay", "0")); }
        set { EncryptedPlayerPrefs.SetString("statsDay", value.ToString()); }
    }

    private Statistics singleplayerDaily = new Statistics("statsSingleplayerDaily");
    private Statistics multiplayerDaily = new Statistics("statsMultiplayerDaily");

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
            singleplayerDaily.Clear();
            multiplayerDaily.Clear();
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
        return new CharacterData(id);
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
