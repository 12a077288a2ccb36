using UnityEngine;

/// <summary>
/// The menus' sounds.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class UIAudio : Singleton<UIAudio>
{
    public void PlayClick()
    {
        GetComponent<AudioSource>().Play();
    }
}
