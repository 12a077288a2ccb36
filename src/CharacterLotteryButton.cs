using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The character lottery button: enabled when a spin is affordable, else showing the coins missing.
/// </summary>
public class CharacterLotteryButton : MonoBehaviour
{
    public Button button;
    public Text coinsMissing;

    public void SetEnabled()
    {
        button.interactable = true;
        coinsMissing.gameObject.SetActive(false);
    }

    public void SetEnabledAfter(int coins)
    {
        button.interactable = false;
        coinsMissing.text = coins.ToString();
        coinsMissing.gameObject.SetActive(true);
    }
}
