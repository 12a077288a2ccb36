using UnityEngine;

public class Fish : MyDebuff {

	public ParticleSystem[] fish;

	public override void ActivateDebuff() {
		StartSnow();
		StartCoroutine(DelayedMethod(StopSnow, 5));
	}

	private void StopSnow() {
		active = false;
	}

	private void StartSnow() {
		active = true;
		// Plays one randomly chosen system. Random.Range with integers leaves out fish.Length.
		fish[Random.Range(0, fish.Length)].Play();
	}

}
