/*
 * Shows the current character's level as stars and its experience on a slider, then animates newly
 * earned experience. Start reads exp and level from saved data. FillBar first adds expAdded to the
 * data, waits one real second, then counts up one point every 0.05 s. On each level-up it resets
 * exp to zero and lights the next star, until level 5 shows the max-level text. expAdded is read
 * when Start runs, so it must be set before then.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ExperienceBar : MonoBehaviour
{
	public Slider slider;
	public Text amount;
	public Image collectedItem;
	public Image[] stars;
	public Color colourActive;
	public Color colourInactive;

	[HideInInspector]
	public int expAdded;

	int exp;
	int level;

	void Start()
	{
		collectedItem.sprite = Resources.Load<Sprite> ("ImageCollectibles/" + MainController.instance.currentCharacter.CollectedItem);

		exp = Singleton<DataManager>.Instance.getCharactersData (MainController.instance.currentCharacter.ID).exp;

		level = Singleton<DataManager>.Instance.getCharactersData (MainController.instance.currentCharacter.ID).level;

		// Level 5 is the cap, so expNeeded is indexed only by levels 0 to 4.
		if (level < 5) {
			slider.value = (float)exp / Singleton<RPGManager>.Instance.expNeeded [level];
			amount.text = exp + "/" + Singleton<RPGManager>.Instance.expNeeded [level];
		} else {
			slider.value = 1;
			amount.text = LocalizationManager.instance.GetWord ("maxlevel");
		}

		// These two loops colour stars 0 to 4, so the array needs at least five images.
		for (int i = 0; i < level; i++) {
			stars [i].color = colourActive;
		}

		for (int i = level; i < 5; i++) {
			stars[i].color = colourInactive;
		}
		
		if (level < 5) {
			StartCoroutine (FillBar ());
		}
	}

	IEnumerator FillBar ()
	{
		// The gain is saved before the animation, so it is kept even if the coroutine stops early.
		Singleton<DataManager>.Instance.addEXP(expAdded);
		float t = Time.unscaledTime;
		while (Time.unscaledTime < t + 1.0f)
			yield return null;
		int n = exp + expAdded;
		int expNeeded = Singleton<RPGManager>.Instance.expNeeded [level];

		while (exp < n) {
			exp++;
			// With exp 80, expAdded 50 and expNeeded 100, the count reaches 100, exp resets to 0
			// and n becomes 30. The level rises and counting goes on to 30 against the next
			// threshold, so no surplus is lost.
			if (exp >= expNeeded) {
				exp = 0;
				n -= expNeeded;

				if (level < 5) {
					stars [level].GetComponent<Animator> ().enabled = true;
					level++;
				}

				if (level == 5) {
					break;
				}

				expNeeded = Singleton<RPGManager>.Instance.expNeeded [level];
			}
			slider.value = (float)exp / expNeeded;
			amount.text = exp + "/" + expNeeded;
			yield return new WaitForRealSeconds (0.05f);
		}
		if (level < 5) {
			slider.value = (float)exp / expNeeded;
			amount.text = exp + "/" + expNeeded;
		} else {
			slider.value = 1;
			amount.text = LocalizationManager.instance.GetWord ("maxlevel");
		}

	}
}
