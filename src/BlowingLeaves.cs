/*
 * A debuff that, when triggered, randomly either speeds the player up while the left leaf emitters
 * run, or slows them down while the right ones run. It plays the wind sound and shifts the
 * follower's x offset by the same amount. After 5 seconds the sound fades out and the opposite
 * call undoes both changes. The speed field is shared by the start and stop paths, so the two
 * changes cancel out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BlowingLeaves : MyDebuff {

	public ParticleEmitter[] leavesLeft;
	public ParticleEmitter[] leavesRight;

	public AudioSource sound;

	private PlayerManager pm;
	private ObjectFollow followerScript;

	/// <summary>
	/// Used unchanged on both start and stop, so the offset returns to its start value, for example
	/// x 0 → 1.5 → 0.
	/// </summary>
	private float speed = 1.5f;

	private void Start() {
		pm = FindObjectOfType<PlayerManager>();
		followerScript = GetComponent<ObjectFollow>();
	}

	public override void ActivateDebuff() {
		// The integer Random.Range excludes its upper bound, so this yields 0 or 1 and each branch
		// runs about half the time.
		if(Random.Range(0, 2) == 0) {
			BlowFaster();
			StartCoroutine(DelayedMethod(SoundDie, 5));
			StartCoroutine(DelayedMethod(StopFaster, 5));
		}
		else {
			BlowSlower();
			StartCoroutine(DelayedMethod(SoundDie, 5));
			StartCoroutine(DelayedMethod(StopSlower, 5));
		}
	}

	private void SoundDie() {
		StartCoroutine(SoundToZero());
	}

	IEnumerator SoundToZero() {
		float volume = 1;
		// Volume falls by the elapsed seconds each frame, so from 1 the fade lasts about one
		// second of scaled time.
		while(volume > 0) {
			volume -= Time.deltaTime;
			sound.volume = volume;
			yield return null;
		}
	}

	/// <summary>
	/// Reverses BlowFaster: it stops the same left emitters, calls Slower with the same speed, and
	/// moves the offset back.
	/// </summary>
	private void StopFaster() {
		active = false;
		for(int i = 0; i < leavesLeft.Length; i++) {
			leavesLeft[i].emit = false;
		}

		pm.StartCoroutine(pm.Slower(speed));
		followerScript.offset = new Vector3(followerScript.offset.x - speed, followerScript.offset.y, followerScript.offset.z);
	}

	/// <summary>
	/// Reverses BlowSlower in the same way, using the right emitters, Faster and a positive offset
	/// shift.
	/// </summary>
	private void StopSlower() {
		active = false;
		for(int i = 0; i < leavesRight.Length; i++) {
			leavesRight[i].emit = false;
		}

		pm.StartCoroutine(pm.Faster(speed));
		followerScript.offset = new Vector3(followerScript.offset.x + speed, followerScript.offset.y, followerScript.offset.z);
	}

	private void BlowFaster() {
		sound.volume = 1;
		sound.Play();
		active = true;
		for(int i = 0; i < leavesLeft.Length; i++) {
			leavesLeft[i].emit = true;
		}

		pm.StartCoroutine(pm.Faster(speed));
		followerScript.offset = new Vector3(followerScript.offset.x + speed, followerScript.offset.y, followerScript.offset.z);
	}

	private void BlowSlower() {
		sound.volume = 1;
		sound.Play();
		active = true;
		for(int i = 0; i < leavesRight.Length; i++) {
			leavesRight[i].emit = true;
		}

		pm.StartCoroutine(pm.Slower(speed));
		followerScript.offset = new Vector3(followerScript.offset.x - speed, followerScript.offset.y, followerScript.offset.z);
	}

}
