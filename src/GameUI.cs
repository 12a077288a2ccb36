/*
 * Switches the game scene's top-level UI between the main menu, the HUD and the game-over screen
 * as game events arrive, and holds button handlers for modes and scenes. Awake hides the HUD and
 * game over and shows the singleplayer or multiplayer menu from Config.mode. OnEnable subscribes
 * to five events and OnDisable removes the same five. Mode switches and restarts reload the active
 * scene, so Awake runs again with the new mode.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using Floaties.Events;

public class GameUI : MonoBehaviour
{
	public GameObject HUD;
	public GameObject GameOverUI;
	public GameObject MainMenuUI;
	public MultiplayerMainMenus MainMenusMP;
	public Ressurection ressurectPanel;

	public GameObject pauseButton;

	void Awake ()
	{
		HUD.SetActive (false);
		GameOverUI.SetActive (false);

		if (Config.mode == GameDomain.Multiplayer) {
			MainMenusMP.SetActive (true);
		} else {
			MainMenuUI.SetActive (true);
		}
	}

	void OnEnable ()
	{
		EventManager.instance.AddListener<GameStartEvent> (OnGameStarted);
		EventManager.instance.AddListener<GameOverEvent> (OnGameOver);
		EventManager.instance.AddListener<RessurectQueryEvent> (OnWantRessurect);
		EventManager.instance.AddListener<HidePauseEvent> (OnHide);
		EventManager.instance.AddListener<RessurectResultEvent> (OnRessurectResult);
	}

	void OnDisable ()
	{
		EventManager.instance.RemoveListener<GameStartEvent> (OnGameStarted);
		EventManager.instance.RemoveListener<GameOverEvent> (OnGameOver);
		EventManager.instance.RemoveListener<RessurectQueryEvent> (OnWantRessurect);
		EventManager.instance.RemoveListener<HidePauseEvent> (OnHide);
		EventManager.instance.RemoveListener<RessurectResultEvent> (OnRessurectResult);
	}

	void OnHide (HidePauseEvent e)
	{
		pauseButton.SetActive (false);
	}


	public void Restart ()
	{
		// A restart from the tutorial goes on in singleplayer, because the reloaded scene reads
		// Config.mode again.
		if (Config.mode == GameDomain.Tutorial) {
			Config.mode = GameDomain.Singleplayer;
		}
		// The score is saved before the reload, and a PlayerManager must be in the scene or this
		// call throws.
		FindObjectOfType<PlayerManager> ().SaveScore ();
		SceneManager.LoadScene (SceneManager.GetActiveScene ().buildIndex);
	}

	public void StartGame ()
	{
		MainController.instance.StartGame ();
		// Clearing the selection stops a menu button from staying selected for controller or
		// keyboard input once play begins.
		EventSystem.current.SetSelectedGameObject (null);
	}

	public void OpenSingleplayer ()
	{
		Config.mode = GameDomain.Singleplayer;
		SceneManager.LoadScene (SceneManager.GetActiveScene ().buildIndex);
	}

	public void OpenMultiplayer ()
	{
		Config.mode = GameDomain.Multiplayer;
		SceneManager.LoadScene (SceneManager.GetActiveScene ().buildIndex);
	}

	public void OpenCharacters ()
	{
		MainController.instance.OpenCharacters ();
	}

	public void OpenCharactersMultiplayer ()
	{
		MainController.instance.OpenCharactersMultiplayer ();
	}

	void OnGameOver (GameOverEvent e)
	{
		HUD.SetActive (false);
		GameOverUI.SetActive (true);
		// Selects the game-over UI's third child as the start for controller and keyboard
		// navigation, so this depends on that object's child order.
		EventSystem.current.SetSelectedGameObject (GameOverUI.transform.GetChild (2).gameObject);
	}

	void OnGameStarted (GameStartEvent e)
	{
		HUD.SetActive (true);
		if (Config.mode == GameDomain.Multiplayer) {
			MainMenusMP.SetActive (false);
		} else {
			MainMenuUI.SetActive (false);
		}
	}

	void OnWantRessurect (RessurectQueryEvent e)
	{
		ressurectPanel.gameObject.SetActive (true);
	}

	void OnRessurectResult (RessurectResultEvent e)
	{
		// Only a resurrection brings back the pause button that HidePauseEvent hid; other results
		// leave it as it is.
		if (e.state == RessurectState.Ressurect) {
			pauseButton.SetActive (true);
			EventSystem.current.SetSelectedGameObject (null);
		}
	}

	public void SoundClick ()
	{
		Singleton<UIAudio>.Instance.PlayClick ();
	}

	public void OpenAchievements ()
	{
		Singleton<SocialManager>.Instance.ShowAchievementsUI ();
	}

	public void OpenLeaderboards ()
	{
		Singleton<SocialManager>.Instance.ShowLeaderboardUI ();
	}
}
