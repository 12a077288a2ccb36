/*
 * Sets the "Up" animator flag when the player nears this object along x, and clears it once the
 * player is well past.
 */
using UnityEngine;

public class Tentacles : MonoBehaviour {
    Animator anim;
    public float distance = 5;

    // Use this for initialization
    void Start() {
            anim = GetComponent<Animator>();
        }

        // Update is called once per frame
        void Update() {
            if (!anim.GetBool("Up")) {
                // With x 20 and distance 5, it rises while distanceTraveled is strictly between 15
                // and 20.
                if (transform.localPosition.x - distance < PlayerManager.distanceTraveled) {
                    if (transform.localPosition.x > PlayerManager.distanceTraveled) {
                        anim.SetBool("Up", true);
                        return;
                    }

                }

            }
            if (anim.GetBool("Up")) {
                // Lowers once distanceTraveled passes x plus distance, 25 here.
                if (transform.localPosition.x + distance < PlayerManager.distanceTraveled) {
                    anim.SetBool("Up", false);
                }

            }
        }

    }
