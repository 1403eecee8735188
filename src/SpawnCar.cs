/*
 * Once its random wait has passed and no AI car is inside its trigger, takes a random CarAI prefab
 * from the pool and places it at the spawner's pose. It then sends BeforeGetObject to the car, and
 * it keeps active cars below 25.
 */
using UnityEngine;

public class SpawnCar : MonoBehaviour {

    float timer;
    public float restime;
    bool can = true;
    public int[] strs;
	// Use this for initialization
	void Start () {
        restime = Random.Range(2f, 6f);
	}
	
	// Update is called once per frame
	void Update () {
        timer += Time.deltaTime;
	    if(timer>restime && can)
	    {
            if (PoolManager.Instance.carAIactive.Count < 25)
            {
                // Only the length of strs is used: a length of 3 gives pool keys CarAI0 to CarAI2.
                int i = Random.Range(0, strs.Length);
                GameObject go = PoolManager.Instance.GetObject("CarAI" + i,true);
                go.transform.position = transform.position;
                go.transform.rotation = transform.rotation;
                go.SendMessage("BeforeGetObject",SendMessageOptions.DontRequireReceiver);
            }
            // The timer resets even when the cap blocks a spawn, so the next attempt waits 10 to
            // 15 seconds.
            timer = 0;
            restime = Random.Range(10f, 15f);
	    }
	}

    void OnTriggerStay(Collider col)
    {
        if (col.tag == "AI")
        {
            can = false;
        }
    }

    void OnTriggerExit(Collider col)
    {
        if (col.tag == "AI")
        {
            can = true;
            timer = 0;
            // When a blocking car leaves, the wait shortens to 1 to 3 seconds.
            restime = Random.Range(1f, 3f);
        }
    }
}
