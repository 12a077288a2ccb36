using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The Splash scene's component: takes the first queued scene off SceneQueue and loads it.
/// </summary>
public class SplashLoader : MonoBehaviour
{
    void Start()
    {
        string next = SceneQueue.toBeLoaded[0];
        SceneQueue.toBeLoaded.RemoveAt(0);
        SceneManager.LoadSceneAsync(next);
    }
}
