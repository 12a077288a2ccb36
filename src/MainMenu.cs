/*
 * Menu button handlers that pass to MainController to start play or open the character screen.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{
	public void StartGame ()
	{
		MainController.instance.StartGame ();
	}

	public void OpenCharacters ()
	{
		MainController.instance.OpenCharacters ();
	}
}
