/*
 * Keeps one AddTime pickup instance: when it is inactive and 5 seconds have passed, it reappears
 * in a random one of the first four lanes.
 */
using UnityEngine;

public class SpawnTime : MonoBehaviour {

    float timer;
    [HideInInspector]
    public GameObject go;
    [SerializeField]
    GameObject AddTime;
    float restartime = 5f;
    float[] roadWay;
	// Use this for initialization
	void Start () {
        go = Instantiate(AddTime);
        go.SetActive(false);
        roadWay = RoadSetting.Instance.roadWay;
	}
	
	// Update is called once per frame
	void Update () {
	    // The timer keeps running while the pickup is active, so once it is hidden it can reappear
	    // on the next frame.
	    timer+=Time.deltaTime;
	    if(timer>restartime && !go.activeSelf)
	    {
	   	    go.SetActive(true);
            go.transform.position = new Vector3(roadWay[Random.Range(0, 4)], transform.position.y, transform.position.z);
            timer = 0;
	    }
	}
}
