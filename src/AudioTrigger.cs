/*
 * Plays the attached AudioSource whenever any collider enters this object's box trigger, which
 * Start enables.
 */
using UnityEngine;

public class AudioTrigger : MonoBehaviour {

    private AudioSource audioSrc;

    public void Start()
    {
        audioSrc = GetComponent<AudioSource>();
        GetComponent<BoxCollider>().enabled = true;
    }

    public void OnTriggerEnter(Collider other)
    {
        audioSrc.Play();
    }
}
