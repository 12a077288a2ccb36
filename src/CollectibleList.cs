/*
 * A registry that maps each ItemType to its Collectible prefab, reached through a static Instance.
 * It also reports whether flag or soccer prefabs are usable, which needs Singleplayer mode.
 * GetFlag alternates between the UK and EU flag prefabs on successive calls.
 */
using UnityEngine;

public class CollectibleList : MonoBehaviour {

	/// <summary>
	/// Null until Awake runs; if several exist, the last one to wake wins.
	/// </summary>
	public static CollectibleList Instance = null;

	[System.Serializable]
	public class ItemTypePrefab : LinkedLists<ItemType, Collectible> { }

	public ItemTypePrefab typePrefab;

	void Awake() {
		Instance = this;
	}

	public bool hasFlags {
		get { return typePrefab.indexer.Contains(ItemType.FlagEU) && typePrefab.indexer.Contains(ItemType.FlagUK) && Config.mode == GameDomain.Singleplayer; }
	}
	public bool hasSoccer {
		get { return typePrefab.indexer.Contains(ItemType.SoccerBall) && Config.mode == GameDomain.Singleplayer; }
	}

	private bool UKorEUSwitch;
	public Collectible GetFlag() {
		// Toggled before reading, so from false the first call returns FlagUK, then FlagEU, then
		// FlagUK again.
		UKorEUSwitch = !UKorEUSwitch;
		return (typePrefab[UKorEUSwitch ? ItemType.FlagUK : ItemType.FlagEU]);
	}

	public Collectible GetSoccer() {
		return (typePrefab[ItemType.SoccerBall] );
	}
}
