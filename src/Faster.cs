/*
 * A debuff that eases Time.timeScale toward speedUp for duration real seconds, then sets it back
 * to 1.
 */
using UnityEngine;

public class Faster : MyDebuff {

	public float duration = 4;
	public float speedUp = 1;

	private float endTime;

	public void Update() {
		// Skips the frame while timeScale is 0, so a pause freezes both the countdown and the
		// easing.
		if(active && (Time.timeScale > 0)) {
			endTime -= Time.unscaledDeltaTime;

			// Moves a fraction of the gap each frame: from 1 toward 1.5 with 0.1 s elapsed gives
			// 1.05.
			Time.timeScale = Mathf.Lerp(Time.timeScale, speedUp, Time.unscaledDeltaTime);

			if(endTime <= 0) {
				SpeedDown();
			}
		}
	}

	public override void ActivateDebuff() {
		SpeedUp();
	}

	private void SpeedDown() {
		active = false;
		Time.timeScale = 1;
	}

	private void SpeedUp() {
		active = true;
		endTime = duration;
	}

}
