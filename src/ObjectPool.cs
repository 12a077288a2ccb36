/*
 * Gives one prefab its own pool object; GetPool makes a fresh pool on each call. GetObject reuses
 * the most recently returned instance, last in first out. When none waits, it instantiates a new
 * one under the pool and tags it with the pool. AddObject deactivates an instance and queues it
 * for reuse.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The pool of one prefab: it hands out a waiting instance, or a new one when none waits.
/// </summary>
public class ObjectPool : MonoBehaviour
{
    private PoolableObject prefab;
    private List<PoolableObject> availableObjects = new List<PoolableObject>();

    public static ObjectPool GetPool(PoolableObject prefab)
    {
        ObjectPool pool = new GameObject(prefab.name + " Pool").AddComponent<ObjectPool>();
        pool.prefab = prefab;
        return pool;
    }

    public PoolableObject GetObject()
    {
        PoolableObject obj;
        int lastAvailableIndex = availableObjects.Count - 1;
        if (lastAvailableIndex >= 0)
        {
            obj = availableObjects[lastAvailableIndex];
            availableObjects.RemoveAt(lastAvailableIndex);
        }
        else
        {
            // Pool is set only on new instances, so a returned one keeps the pool that created it.
            obj = Instantiate(prefab);
            obj.transform.SetParent(transform, false);
            obj.Pool = this;
        }
        obj.gameObject.SetActive(true);
        return obj;
    }

    public void AddObject(PoolableObject obj)
    {
        obj.gameObject.SetActive(false);
        availableObjects.Add(obj);
    }
}
