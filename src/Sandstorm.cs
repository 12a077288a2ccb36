/*
 * A debuff that plays a sand particle system and fades a CanvasGroup to darkAlpha over one
 * unscaled second. After 5 seconds it stops the particles and fades back out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Sandstorm : MyDebuff {

	public ParticleSystem sand;
	public CanvasGroup group;
	[Range(0, 1)]
	public float darkAlpha;

	public override void ActivateDebuff() {
		StartSand();
		StartCoroutine(DelayedMethod(StopSand, 5));
	}

	private void StopSand() {
		active = false;
		sand.Stop();
		StartCoroutine(FadeOut(1f));
	}

	private void StartSand() {
		// Cancels an earlier fade-out so it cannot lower alpha while this fade-in raises it.
		StopAllCoroutines();
		active = true;
		sand.Play();
		StartCoroutine(FadeIn(1f));
	}

	IEnumerator FadeIn(float time) {
		float startTime = time;
		while (startTime > 0) {
			startTime -= Time.unscaledDeltaTime;
			// With time 1, after 0.5 s alpha is half of darkAlpha.
			group.alpha = (1 - startTime / time) * darkAlpha;
			yield return null;
		}
	}

	IEnumerator FadeOut(float time) {
		float startTime = time;
		while (startTime > 0) {
			startTime -= Time.unscaledDeltaTime;
			group.alpha = (startTime / time) * darkAlpha;
			yield return null;
		}
	}

}
