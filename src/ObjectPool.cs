using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One pool of the ObjectPoolList asset: its name, such as "CarAI0", and the prefab it clones.
/// objects holds what the pool has made in the current scene.
/// </summary>
[Serializable]
public class ObjectPool
{
    public string name;

    public GameObject prefab;

    [NonSerialized]
    public List<GameObject> objects = new List<GameObject>();
}
