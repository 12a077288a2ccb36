/*
 * Shows a character's name and asks PlayerInfo for its stats. Play starts a game with that
 * character the same way as the multiplayer button: destroy the pools, save the ID, queue the main
 * scene and load the splash scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CharacterUI : MonoBehaviour
{
    public Text characterName;

    public int ID { get; set; }

    private PlayerInfo stats;
    
    void Awake()
    {
        // Show uses this lookup, so a PlayerInfo must be in the scene by Awake or Show throws.
        stats = FindObjectOfType<PlayerInfo>();
    }
    public void Hide()
    {
        characterName.gameObject.SetActive(false);
    }

    public void Show(CharacterInfo info)
    {
        this.ID = info.ID;
        characterName.text = info.Name;
        characterName.gameObject.SetActive(true);
        stats.GetInfo(info.ID, info.AbilityID);
    }

    public void Play()
    {
        var pools = FindObjectsOfType<ObjectPool>();
        for (int i = 0; i < pools.Length; i++)
        {
            Destroy(pools[i].gameObject);
        }
        EncryptedPlayerPrefs.SetInt("lastCharacter", this.ID);
        SceneQueue.toBeLoaded.Add("MainScene");
        SceneManager.LoadSceneAsync("Splash");
    }

}
