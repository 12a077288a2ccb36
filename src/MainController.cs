using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Floaties.Events;

/// <summary>
/// The main scene's controller: the characters on offer, the one chosen, and the start of a game.
/// </summary>
public class MainController : MonoBehaviour
{
    public static MainController instance;

    public List<CharacterInfo> characters;

    /// <summary>
    /// The character whose ID was saved as "lastCharacter", else the first.
    /// </summary>
    public CharacterInfo currentCharacter
    {
        get
        {
            int id = EncryptedPlayerPrefs.GetInt("lastCharacter");
            return characters.Find(c => c.ID == id) ?? characters[0];
        }
    }

    void Awake()
    {
        instance = this;
    }

    public void StartGame()
    {
        EventManager.instance.Raise(new GameStartEvent());
    }

    public void OpenCharacters()
    {
        SceneManager.LoadScene("Characters");
    }

    public void OpenCharactersMultiplayer()
    {
        SceneManager.LoadScene("CharactersMultiplayer");
    }
}
