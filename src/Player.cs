using UnityEngine;

/// <summary>
/// A player on the track. Only an active player collects items; a KillZone is a crash.
/// </summary>
public class Player : MonoBehaviour
{
    public bool active = true;
    public ItemColour originalColour;

    void OnTriggerEnter(Collider other)
    {
        if (active && other.CompareTag("KillZone"))
            FindObjectOfType<PlayerManager>().PlayerCrashed(this);
    }
}
