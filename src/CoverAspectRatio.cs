/*
 * Sets the attached AspectRatioFitter's ratio whenever the screen size changes. lastW and lastH
 * start at zero, so the first Update always sets it.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoverAspectRatio : MonoBehaviour
{
	const float baseAR = 1.8888888f;
	private AspectRatioFitter fitter;
	private int lastW;
	private int lastH;

	void Start ()
	{
		fitter = GetComponent<AspectRatioFitter> ();
	}

	void Update ()
	{
		if (lastH != Screen.height || lastW != Screen.width) {
			// For 2400x1080 the base width is 2040, so (2400 - 2040) / 1080 / 2 gives about 0.167.
			fitter.aspectRatio = (Screen.width - baseAR * Screen.height) / Screen.height / 2 ;
			lastH = Screen.height;
			lastW = Screen.width;
		}
	}
}
