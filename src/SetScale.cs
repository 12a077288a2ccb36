using UnityEngine;

/// <summary>
/// Sets the model's scale, after its materials change.
/// </summary>
public class SetScale : MonoBehaviour
{
    public Vector3 scale = Vector3.one;

    public void Set()
    {
        transform.localScale = scale;
    }
}
