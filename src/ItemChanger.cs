using UnityEngine;

/// <summary>
/// Beside the PlayerManager: Item turns items rainbow, Coin swaps them for coins.
/// </summary>
public class ItemChanger : MonoBehaviour
{
    public ItemType changesItemTo;
}
