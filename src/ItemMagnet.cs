using UnityEngine;

/// <summary>
/// Beside the PlayerManager: items of this type fly to the active player.
/// </summary>
public class ItemMagnet : MonoBehaviour
{
    public ItemType attracts;
}
