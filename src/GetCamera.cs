/*
 * Sets the canvas render camera on Awake, either the main camera or the object named UICamera. It
 * also sets how far in front of that camera the canvas is drawn.
 */
using UnityEngine;

[RequireComponent( typeof(Canvas))]
public class GetCamera : MonoBehaviour
{
	public enum CameraType
	{
		Main,
		UI
	}

	public CameraType type;
	public int distance = 1;

	void Awake()
	{
		Canvas canvas = GetComponent<Canvas>();

		if (type == CameraType.Main) {
			canvas.worldCamera = Camera.main;
		} else {
			canvas.worldCamera = GameObject.Find("UICamera").GetComponent<Camera>();
		}
		
		canvas.planeDistance = distance;
	}
}
