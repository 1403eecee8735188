/*
 * Sets up the pools and a fresh active-car list, enables the pickup spawner on Time maps, stays
 * 300 units ahead of the player and can switch on every car spawner.
 */
using UnityEngine;
using System.Collections.Generic;
public class SpawnParent : MonoBehaviour {
   [HideInInspector] public GameObject play;
    public GameObject spawnTime;
    public GameObject[] spawnCars;
    void Awake()
    {
        PoolManager.Instance.InitAllPool();
        PoolManager.Instance.carAIactive = new List<GameObject>();
        if (StartGame.instance.mapManager.currentMap.type == GameType.Time)
        {
            spawnTime.SetActive(true);
        }
    }
	// Update is called once per frame
	void Update () {
        // play is hidden from the inspector, so it must be assigned before the first Update.
        transform.position = new Vector3(transform.position.x, transform.position.y, play.transform.position.z + 300);
	}

    public void SpawnCar()
    {
        for (int i = 0; i < spawnCars.Length; i++)
        {
            spawnCars[i].SetActive(true);
        }
    }
}
