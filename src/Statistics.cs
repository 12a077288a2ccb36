/*
 * Shows one set of DataManager statistics, chosen by span (daily or all time) and mode (single or
 * multiplayer), in UI Text fields. The text is written once in Start and is not refreshed later.
 */
using UnityEngine;
using UnityEngine.UI;

public class Statistics : MonoBehaviour {

	public enum Span { Daily, AllTime }

	public Span span;
	public GameDomain mode;

	public Text bestScore;
	public Text gamesPlayed;
	public Text averageScore;
	public Text clonesCrashed;
	public Text itemsCollected;
	public Text questsCompleted;

	private DataManager.Statistics stats;

	private void Start() {
		// Four sets exist; for example, Daily with a non-Singleplayer mode picks
		// statsMultiplayerDaily.
		if(span == Span.Daily) {
            stats = mode == GameDomain.Singleplayer ? DataManager.Instance.statsSingleplayerDaily : DataManager.Instance.statsMultiplayerDaily;
		}
		else {
			stats = mode == GameDomain.Singleplayer ? DataManager.Instance.statsSingleplayer : DataManager.Instance.statsMultiplayer;
		}

		bestScore.text	= stats.bestScore.ToString();
		gamesPlayed.text = stats.gamesPlayed.ToString();
		averageScore.text = stats.averageScore.ToString();
		clonesCrashed.text = stats.clonesCrashed.ToString();
		itemsCollected.text = stats.itemsCollected.ToString();
		// Quests are shown only for Singleplayer; otherwise the questsCompleted text keeps
		// whatever it had.
		if(mode == GameDomain.Singleplayer) {
			questsCompleted.text = stats.questsCompleted.ToString();
		}
	}

}
