using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Hands out pooled objects and takes them back. carAIactive lists the AI cars that are out.
/// </summary>
public class PoolManager
{
    static PoolManager instance;

    public static PoolManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new PoolManager();
            }
            return instance;
        }
    }

    public List<GameObject> carAIactive = new List<GameObject>();

    Dictionary<string, ObjectPool> pools = new Dictionary<string, ObjectPool>();

    /// <summary>
    /// Builds the pools from the ObjectPoolList asset, empty, as each race scene starts.
    /// </summary>
    public void InitAllPool()
    {
        pools.Clear();
        ObjectPoolList list = Resources.Load<ObjectPoolList>("ObjectPoolList");
        foreach (ObjectPool pool in list.PoolList)
        {
            pool.objects = new List<GameObject>();
            pools[pool.name] = pool;
        }
    }

    /// <summary>
    /// An inactive object of the pool, or a new instance of its prefab, made active. An AI car is
    /// listed in carAIactive.
    /// </summary>
    public GameObject GetObject(string name, bool isAI)
    {
        ObjectPool pool = pools[name];
        GameObject go = pool.objects.Find(o => !o.activeSelf);
        if (go == null)
        {
            go = MonoBehaviour.Instantiate(pool.prefab);
            pool.objects.Add(go);
        }
        go.SetActive(true);
        if (isAI)
        {
            carAIactive.Add(go);
        }
        return go;
    }

    public void HideObject(GameObject go, bool isAI)
    {
        go.SetActive(false);
        if (isAI)
        {
            carAIactive.Remove(go);
        }
    }

    /// <summary>
    /// Switches the AI behaviour of every car that is out: a crash freezes the traffic.
    /// </summary>
    public void EveryOneEnabled(bool b)
    {
        foreach (GameObject go in carAIactive)
        {
            foreach (AI ai in go.GetComponents<AI>())
            {
                ai.enabled = b;
            }
        }
    }
}
