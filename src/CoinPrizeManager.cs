/*
 * Shows the coins just won, offers a character spin when the balance covers its price, and counts
 * down to the next gift. ShowMoney picks the wait from how many gifts have been opened and starts
 * a coroutine that rewrites the countdown each second while decrementing the shared
 * nextGiftInSeconds. Close and ToCharacterLottery both schedule a local notification for the
 * seconds still left, if setReminder is set, before leaving the scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class CoinPrizeManager : MonoBehaviour
{
    public Text label;
    public Text remainingText;
    public Button buttonLottery;
    /// <summary>
    /// ShowMoney sets this true; if other code clears it, leaving the screen schedules no
    /// notification.
    /// </summary>
    public bool setReminder { get; set; }

    private int nextGiftInSeconds;

    public void ShowMoney(int amount, int giftsOpened)
    {
        gameObject.SetActive(true);
        setReminder = true;
        label.text = amount.ToString();
        // The lottery button is offered only when a spin is affordable; otherwise focus goes
        // to the object named "Close".
        if (Singleton<CoinManager>.Instance.CurrentBalance >= Config.CharacterSpinPrice)
        {
            buttonLottery.gameObject.SetActive(true);
            EventSystem.current.SetSelectedGameObject(buttonLottery.gameObject);
        }
        else
        {
            EventSystem.current.SetSelectedGameObject(GameObject.Find("Close"));
        }

        // The wait grows with gifts opened: 1 gives 300 s and 4 gives 10800 s, while 0, negatives
        // and 5 or more all give 21600 s.
        switch (giftsOpened)
        {
            case 1:
                nextGiftInSeconds = 300;
                break;
            case 2:
                nextGiftInSeconds = 1800;
                break;
            case 3:
                nextGiftInSeconds = 3600;
                break;
            case 4:
                nextGiftInSeconds = 10800;
                break;
            default:
                nextGiftInSeconds = 21600;
                break;
        }
        StartCoroutine(UpdateLabel());
    }

    IEnumerator UpdateLabel()
    {
        while (nextGiftInSeconds > 0)
        {
            remainingText.text = getTimerText(nextGiftInSeconds) + Environment.NewLine + " " + LocalizationManager.instance.GetWord("reminder");
            yield return new WaitForRealSeconds(1);
            --nextGiftInSeconds;
        }
    }

    /// <summary>
    /// Splits seconds into hours, minutes and seconds for the localized format, e.g. 3725 gives 1,
    /// 2 and 5.
    /// </summary>
    private string getTimerText(int t)
    {
        int hours = t / 3600;
        int min = (t / 60) % 60;
        int seg = t % 60;

        return String.Format(LocalizationManager.instance.GetWord("nextgift"), hours, min, seg);
    }

    public void Close()
    {
        if (setReminder)
        {
            LocalNotification.SendNotification(1, nextGiftInSeconds, "Floaties", LocalizationManager.instance.GetWord("notification"), new Color32(50, 204, 155, 255),
                              true, true, true, "app_icon");
        }
        // MainScene is queued for the Splash scene to pick up rather than being loaded directly.
        SceneQueue.toBeLoaded.Add("MainScene");
        SceneManager.LoadSceneAsync("Splash");
    }

    public void ToCharacterLottery()
    {
        if (setReminder)
        {
            LocalNotification.SendNotification(1, nextGiftInSeconds, "Floaties", LocalizationManager.instance.GetWord("notification"), new Color32(50, 204, 155, 255),
                              true, true, true, "app_icon");
        }
        SceneManager.LoadScene("LotteryCharacter");
    }
}
