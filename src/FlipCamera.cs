/*
 * A debuff that rolls the main camera to upside down over 0.7 s and, after duration seconds, rolls
 * it back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FlipCamera : MyDebuff {

	public float duration = 4;

	private float endTime;
	private Transform cam;


	public override void ActivateDebuff() {
		cam = Camera.main.transform;
		UpsideDown();
		StartCoroutine(DelayedMethod(RightSideUp, duration));
	}

	private void RightSideUp() {
		active = false;
		StartCoroutine(Turn(0.7f, 0, 180));
	}

	private void UpsideDown() {
		// Cancels a running turn and any pending RightSideUp from an earlier activation.
		StopAllCoroutines();
		active = true;
		StartCoroutine(Turn(0.7f, 180, 0));
	}

	IEnumerator Turn(float time, float from, float to) {
		float startTime = time;
		while (startTime > 0) {
			startTime -= Time.unscaledDeltaTime;
			// t runs from 1 down to 0, so the angle moves from "to" toward "from". Called with
			// (180, 0), it goes 0 → 180; LerpAngle clamps the final negative t, so it ends exactly
			// at "from".
			cam.localRotation = Quaternion.Euler(0, 0, Mathf.LerpAngle(from, to, startTime / time));
			yield return null;
		}
	}

}
