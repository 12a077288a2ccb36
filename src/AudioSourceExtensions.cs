using UnityEngine;

public static class AudioSourceExtensions
{
    /// <summary>
    /// Plays the source's clip from its own object at the point, so the sound outlives a source
    /// that goes back to its pool at once.
    /// </summary>
    public static void PlayClipAtPoint(this AudioSource source, Vector3 position)
    {
        AudioSource.PlayClipAtPoint(source.clip, position, source.volume);
    }
}
