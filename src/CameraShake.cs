using System.Collections;
using UnityEngine;

/// <summary>
/// Shakes this object around its place for duration seconds; speed sets how fast it swings.
/// </summary>
public class CameraShake : MonoBehaviour
{
    public float duration = 1;
    public float speed = 10;
    public float amount = 0.2f;

    public void PlayShake()
    {
        StartCoroutine(Shake());
    }

    IEnumerator Shake()
    {
        Vector3 origin = transform.localPosition;
        for (float t = 0; t < duration; t += Time.deltaTime)
        {
            transform.localPosition = origin + new Vector3(Mathf.Sin(t * speed), Mathf.Sin(t * speed * 1.3f), 0) * amount;
            yield return null;
        }
        transform.localPosition = origin;
    }
}
