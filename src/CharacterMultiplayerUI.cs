/*
 * Lets a multiplayer character button keep its character ID. On Play it destroys the object pools,
 * saves the ID as the last character, queues the main scene and loads the splash scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CharacterMultiplayerUI : MonoBehaviour
{
	public int ID { get; set; }

	public void UpdateID(int id)
	{
		this.ID = id;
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
