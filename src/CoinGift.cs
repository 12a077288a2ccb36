/*
 * Decides whether the free coin gift can be claimed and drives its button. IsAvailable sets the
 * wait from the number of gifts already opened and compares it with the time since the last
 * opening. It then either enables the button with a blink or locks it and starts a countdown
 * coroutine, which enables it when the time runs out. The wait grows from nothing to six hours as
 * more gifts are opened.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;

public class CoinGift : MonoBehaviour
{
	public Button button;
	public Text text;

	bool available;
	long lastOpened;
	int remaining;
	int waitSeconds;

	public bool IsAvailable()
	{
		// The wait by gifts opened is 0 s, 5 min, 30 min, 1 h and 3 h, then 6 h for five or more.
		switch (Singleton<DataManager>.Instance.giftsOpened) {
		case 0:
			waitSeconds = 0;
			break;

		case 1:
			waitSeconds = 300;
			break;

		case 2:
			waitSeconds = 1800;
			break;

		case 3:
			waitSeconds = 3600;
			break;

		case 4:
			waitSeconds = 3 * 3600;
			break;

		default:
			waitSeconds = 6 * 3600;
			break;
		}

		// If this is the first time the user logs into the game, set the claim date to the previous day.
		lastOpened = Singleton<DataManager>.Instance.lastGiftOpened == 0 ? UnbiasedTime.Instance.UtcNow ().AddDays (-1).Ticks : Singleton<DataManager>.Instance.lastGiftOpened;

		TimeSpan timeSince = UnbiasedTime.Instance.UtcNow () - new DateTime (lastOpened);
		TimeSpan timeSpanRemaining = new TimeSpan (0, 0, waitSeconds) - timeSince;

		// With a 300 s wait and an opening 100 s ago, remaining is 200 and the button stays
		// locked; at 301 s ago it is -1 and the gift is available.
		remaining = Convert.ToInt32 (timeSpanRemaining.TotalSeconds);

		available = remaining < 0;

		// A refresh stops the countdown of an earlier call, so only one counts down.
		StopAllCoroutines ();
		if (available) {
			button.interactable = true;
			text.text = LocalizationManager.instance.GetWord ("freecoins");
			GetComponent<Animator> ().SetTrigger ("Blink");
		} else {
			button.interactable = false;
			StartCoroutine (UpdateLabel ());
		}

		return available;
	}

	IEnumerator UpdateLabel()
	{
		// When remaining is exactly 0, this loop is skipped and the button is enabled at once.
		while (remaining > 0) {
			text.text = getTimerText ();
			yield return new WaitForRealSeconds(1);
			remaining--;
		}

		button.interactable = true;
		text.text = LocalizationManager.instance.GetWord ("freecoins");
		GetComponent<Animator> ().SetTrigger ("Blink");
	}

	string getTimerText()
	{
		// The seconds are split for the localized "nextgift" pattern: 3725 s gives 1 hour, 2
		// minutes and 5 seconds.
		float t = remaining % waitSeconds;

		int hours = (int)(t / 3600.0f);
		int minutes = (int)((t / 60.0f) % 60);
		int seconds = (int)(t % 60);

		return string.Format (LocalizationManager.instance.GetWord ("nextgift"), hours, minutes, seconds);
	}
}
