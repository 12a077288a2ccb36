/*
 * Sets up the game-over menu each time it is shown. It counts games played, shows quests only in
 * singleplayer and fills two slots. The first slot shows the coin gift or a rewarded video ad. The
 * second shows the character lottery or a rate prompt. A finished ad pays 20 coins and refreshes
 * the lottery slot. Static fields keep the game count and the ad and rate flags across scene
 * reloads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class GameOverMenuItems : MonoBehaviour
{
	public static int gamesPlayed;

	bool showGift;
	static bool adShownPreviously;
	bool showAd;
	bool showCharacters;
	static bool showRateQueue;



	public CoinGift gift;
	public VideoAd ad;
	public CharacterLotteryButton lotteryButton;
	public GameObject panelQuests;
	public GameObject panelGift;
	public GameObject panelAd;
	public GameObject panelLottery;
	public GameObject panelLike;
	public GameObject particleCoins;

	public void OnEnable ()
	{
		panelQuests.SetActive (Config.mode == GameDomain.Singleplayer);
		gamesPlayed++;

		//Gift
		showGift = gift.IsAvailable ();

		//Advert
		showAd = !adShownPreviously && Advertisement.IsReady ();
		// The flag is cleared here and set again only when the ad panel is shown, so an ad is
		// never offered on two game overs in a row.
		adShownPreviously = false;

		//Main menu buttons
		if (showGift) {
			panelGift.SetActive (true);
			panelAd.SetActive (false);
		} else if (showAd) {
			panelGift.SetActive (false);
			panelAd.SetActive (true);
			adShownPreviously = true;
		} else {
			// With neither gift nor ad, the gift panel still shows, and IsAvailable has already
			// set its button to a locked countdown.
			panelGift.SetActive (true);
			panelAd.SetActive (false);
		}

		//Lottery
		showCharacters = Singleton<CoinManager>.Instance.CurrentBalance >= Config.CharacterSpinPrice;


		// Every fifth game, the rate prompt is queued if the app is unrated for this version. It
		// stays queued across game overs until one without an affordable spin shows it.
		if(!showRateQueue && gamesPlayed % 5 == 0)
		{
			showRateQueue = !UniRate.Instance.ratedThisVersion;
		}

		if (showCharacters) {
			panelLottery.SetActive (true);
			panelLike.SetActive (false);
			lotteryButton.SetEnabled ();
		} else if (showRateQueue) {
			panelLottery.SetActive (false);
			panelLike.SetActive (true);
			showRateQueue = false;
		} else {
			panelLottery.SetActive (true);
			panelLike.SetActive (false);
			// The coins still missing are passed here: a price of 100 with 70 coins passes 30.
			lotteryButton.SetEnabledAfter (Config.CharacterSpinPrice - Singleton<CoinManager>.Instance.CurrentBalance);
		}
	}

	public void ToTheAppstore ()
	{
		UniRate.Instance.RateIfNetworkAvailable ();
	}

	public void StartAd ()
	{
		ad.WatchAd (HandleAdShowResult);
	}

	public void HandleAdShowResult (ShowResult result)
	{
		switch (result) {
			case ShowResult.Finished:
				Debug.Log ("The ad was successfully shown.");
				particleCoins.SetActive(true);
				Singleton<CoinManager>.Instance.AddAmount (20);
				panelAd.SetActive (false);
				// After a finished ad the rate prompt is never chosen; the lottery panel is shown
				// in both branches.
				showCharacters = Singleton<CoinManager>.Instance.CurrentBalance >= Config.CharacterSpinPrice;

				if (showCharacters) {
					panelLottery.SetActive(true);
					panelLike.SetActive(false);
					lotteryButton.SetEnabled ();
				} else {
					panelLottery.SetActive(true);
					panelLike.SetActive(false);
					lotteryButton.SetEnabledAfter (Config.CharacterSpinPrice - Singleton<CoinManager>.Instance.CurrentBalance);
				}

				break;
			case ShowResult.Skipped:
				Debug.Log ("The ad was skipped before reaching the end.");
				break;
			case ShowResult.Failed:
				Debug.LogError ("The ad failed to be shown.");
				break;
		}
	}

	public void OpenLottery()
	{
		SceneManager.LoadScene("LotteryCharacter");
	}

	public void OpenLotteryCoins()
	{
		SceneManager.LoadScene("LotteryCoins");
	}

}
