/*
 * The base for debuffs. While enabled, it listens for CollectedItemEvent, and a collected Debuff
 * item calls the overridable ActivateDebuff unless this debuff is already active. Each enabled
 * debuff component reacts to the same event. DelayedMethod lets subclasses schedule their end
 * step.
 */
using System.Collections;
using System.Collections.Generic;
using Floaties.Events;
using UnityEngine;

public class MyDebuff : MonoBehaviour {

	public bool active { get; set; }

	private void OnEnable() {
		EventManager.instance.AddListener<CollectedItemEvent>(OnItemCollected);
	}

	private void OnDisable() {
		EventManager.instance.RemoveListener<CollectedItemEvent>(OnItemCollected);
	}

	private void OnItemCollected(CollectedItemEvent e) {
		if(e.collectedItem == ItemType.Debuff && !active) {
			ActivateDebuff();
		}
	}

	public IEnumerator DelayedMethod(System.Action method, float time) {
		// WaitForSeconds uses scaled time, so a changed timeScale stretches or shortens the delay
		// in real seconds.
		yield return new WaitForSeconds(time);
		method();
	}

	public virtual void ActivateDebuff() {

	}

}
