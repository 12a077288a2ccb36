using UnityEngine;

/// <summary>
/// Keeps this object at the target's position plus offset.
/// </summary>
public class ObjectFollow : MonoBehaviour
{
    public Transform target;
    public Vector3 offset;

    void LateUpdate()
    {
        if (target)
            transform.position = target.position + offset;
    }
}
