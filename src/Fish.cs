/*
 * A debuff that plays one randomly chosen fish particle system and stays active for 5 seconds; the
 * fish array needs at least one entry.
 */
using UnityEngine;

public class Fish : MyDebuff {

	public ParticleSystem[] fish;

	public override void ActivateDebuff() {
		StartFish();
		StartCoroutine(DelayedMethod(StopFish, 5));
	}

	private void StopFish() {
		active = false;
	}

	private void StartFish() {
		active = true;
		fish[Random.Range(0, fish.Length)].Play();
	}

}
