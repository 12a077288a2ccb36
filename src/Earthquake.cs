/*
 * A debuff that finds the scene's CameraShake, plays a shake and a sound, and clears active after
 * duration seconds.
 */
using UnityEngine;

public class Earthquake : MyDebuff {

	private CameraShake camShake;
	public float duration = 4;
	public AudioSource sound;

	public override void ActivateDebuff() {
		StartShake();
		StartCoroutine(DelayedMethod(StopShake, duration));
	}

	private void StopShake() {
		active = false;
	}

	private void StartShake() {
		// The shake is found and set up only once, so later edits to duration reach the shake only
		// if made before the first activation. With duration 4, speed is 24.
		if(camShake == null) {
			camShake = FindObjectOfType<CameraShake>();
			camShake.duration = duration;
			camShake.speed = duration * 6;
		}

		active = true;
		camShake.PlayShake();
		sound.Play();
	}

}
