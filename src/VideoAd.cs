using System;
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Shows a rewarded video and hands back how it ended.
/// </summary>
public class VideoAd : MonoBehaviour
{
    public void WatchAd(Action<ShowResult> callback)
    {
        Advertisement.Show(new ShowOptions { resultCallback = callback });
    }
}
