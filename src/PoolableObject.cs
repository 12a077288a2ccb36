using UnityEngine;

/// <summary>
/// An object taken from its prefab's pool, and given back instead of destroyed.
/// </summary>
public class PoolableObject : MonoBehaviour
{
    [System.NonSerialized]
    public ObjectPool Pool;

    [System.NonSerialized]
    private ObjectPool poolInstanceForPrefab;

    public T GetPooledInstance<T>() where T : PoolableObject
    {
        if (!poolInstanceForPrefab)
            poolInstanceForPrefab = ObjectPool.GetPool(this);
        return (T)poolInstanceForPrefab.GetObject();
    }

    public void ReturnToPool()
    {
        if (Pool)
            Pool.AddObject(this);
        else
            Destroy(gameObject);
    }

    public void ReturnToPool(float delay)
    {
        Invoke("ReturnToPool", delay);
    }
}
