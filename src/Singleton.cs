using UnityEngine;

/// <summary>
/// One instance per scene: the one that woke last, else the one found in the scene, else a new one
/// on its own GameObject.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<T>();
                if (instance == null)
                    instance = new GameObject(typeof(T).Name).AddComponent<T>();
            }
            return instance;
        }
    }

    public virtual void Awake()
    {
        instance = this as T;
    }
}
