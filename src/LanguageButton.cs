/*
 * Cycles the game language through the localization manager's tags and shows the matching flag.
 * Start loads each tag's sprite from Flags/ and finds the current language's index. NextLanguage
 * moves to the next tag, wrapping to the first after the last.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class LanguageButton : MonoBehaviour
{
	public Image buttonImage;

	Dictionary<string, Sprite> flagsDictionary = new Dictionary<string, Sprite>();
	int currentIndex;

	void Start ()
	{
		//Store resources
		for (int i = 0; i < LocalizationManager.instance.tags.Count; i++) {
			flagsDictionary [LocalizationManager.instance.tags [i]] = Resources.Load<Sprite> ("Flags/" + LocalizationManager.instance.tags [i]);
			if (LocalizationManager.instance.tags [i] == LocalizationManager.instance.GetLang ()) {
				currentIndex = i;
			}
		}

		// This throws if the current language is not among the tags, since the dictionary has no
		// key for it.
		buttonImage.sprite = flagsDictionary [LocalizationManager.instance.GetLang ()];
	}

	public void NextLanguage ()
	{
		currentIndex++;
		if (currentIndex >= LocalizationManager.instance.tags.Count) {
			currentIndex = 0;
		}

		LocalizationManager.instance.SetLang (LocalizationManager.instance.tags [currentIndex]);
		buttonImage.sprite = flagsDictionary [LocalizationManager.instance.GetLang ()];
	}
}
