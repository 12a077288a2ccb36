/*
 * Sets the label to 2 after one second and to 1 after two, and destroys the object after three.
 */
using UnityEngine;
using UnityEngine.UI;

public class Countdown : MonoBehaviour
{
	private Text text;

	void Start ()
	{
		text = GetComponent<Text> ();
		Invoke ("set2", 1f);
		Invoke ("set1", 2f);
		Destroy (this.gameObject, 3f);
	}

	void set2()
	{
		text.text = "2";
	}

	void set1()
	{
		text.text = "1";
	}

}
