/*
 * A debuff that plays snow particles and a sound and fades a CanvasGroup to darkAlpha over one
 * unscaled second. After 5 seconds it stops the snow and fades out, leaving the sound to play on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Snow : MyDebuff {

    public ParticleSystem snow;
    public CanvasGroup group;
	[Range(0, 1)]
	public float darkAlpha;
    public AudioSource sound;

	public override void ActivateDebuff() {
		StartSnow();
		StartCoroutine(DelayedMethod(StopSnow, 5));
	}

	private void StopSnow() {
		active = false;
		snow.Stop();
		StartCoroutine(FadeOut(1f));
	}

	private void StartSnow() {
		// Cancels an earlier fade-out so it cannot lower alpha while this fade-in raises it.
		StopAllCoroutines();
		active = true;
		snow.Play();
		sound.Play();
		StartCoroutine(FadeIn(1f));
	}

	IEnumerator FadeIn(float time) {
		float startTime = time;
		while (startTime > 0)
		{
			startTime -= Time.unscaledDeltaTime;
			group.alpha = (1 - startTime / time) * darkAlpha;
			yield return null;
		}
    }

    IEnumerator FadeOut(float time)
    {
        float startTime = time;
        while (startTime > 0)
        {
            startTime -= Time.unscaledDeltaTime;
			// Alpha falls linearly from darkAlpha toward 0; with time 1, after 0.75 s it is a
			// quarter of darkAlpha.
			group.alpha = (startTime / time) * darkAlpha;
			yield return null;
        }
    }

}
