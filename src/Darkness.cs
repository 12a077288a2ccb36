/*
 * Darkens the screen through a CanvasGroup whose RectTransform is pinned to the player's viewport
 * position in every LateUpdate while active. When triggered, it fades in over timeDark using
 * unscaled time, and after 5 seconds clears active and fades out over timeClear. Because active is
 * cleared first, the spot stops following the player during the fade-out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Darkness : MyDebuff {

	public CanvasGroup group;
	private RectTransform spot;
	private Player player;
	[Range(0, 1)]
	public float darkAlpha;
	public float timeClear = 3f;
	public float timeDark = 1f;

	public void Start() {
		spot = group.GetComponent<RectTransform>();
	}

	public void LateUpdate() {
		if(active) {
			// Viewport coordinates run from 0 to 1; using them for both anchors collapses the spot
			// to the player's screen point.
			Vector3 p = Camera.main.WorldToViewportPoint(player.transform.position);
			spot.anchorMax = new Vector2(p.x, p.y);
			spot.anchorMin = new Vector2(p.x, p.y);
		}
	}

	public override void ActivateDebuff() {
		// Cancels any fade-out or pending ToClear still running from an earlier activation.
		StopAllCoroutines();

		ToDark();
		StartCoroutine(DelayedMethod(ToClear, 5));
	}

	public void ToClear() {
        active = false;
        StartCoroutine(FadeOut(timeClear));
	}

	public void ToDark() {
		// The player is looked up again on each activation, so LateUpdate has a target only after
		// ToDark.
		player = FindObjectOfType<Player>();

		active = true;
		StartCoroutine(FadeIn(timeDark));
	}

	IEnumerator FadeIn(float time) {
		float startTime = time;
		while (startTime > 0) {
			startTime -= Time.unscaledDeltaTime;
			// Unscaled time keeps the fade steady when timeScale changes. With time 1, after 0.25
			// s alpha is 0.25 × darkAlpha. The clamp caps the overshoot on the last frame at 1.
			group.alpha = Mathf.Clamp01(1 - startTime / time) * darkAlpha;
			yield return null;
		}
	}

	IEnumerator FadeOut(float time) {
		float startTime = time;
		while (startTime > 0) {
			startTime -= Time.unscaledDeltaTime;
			group.alpha = Mathf.Clamp01(startTime / time) * darkAlpha;
			yield return null;
		}
	}

}
