/*
 * ScriptableObject asset that holds a list of object pools.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object=UnityEngine.Object;
public class ObjectPoolList : ScriptableObject
{
	public List<ObjectPool> PoolList;
}
