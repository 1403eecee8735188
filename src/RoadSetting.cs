/*
 * Singleton that holds the lane x positions and a ring of road segments that SetNextRoad advances.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
public class RoadSetting : MonoBehaviour {
    public static RoadSetting Instance;
    public GameObject[] roads;
    public float[] roadWay;
    int currentRoad = 0;
    public float x;
    void Awake()
    {
        Instance = this;
    }
    public void SetNextRoad()
    {
        // Moves the oldest segment x times the segment count further on: with 3 segments and x 100
        // it jumps 300, past the other two, and the index then wraps to 0.
        roads[currentRoad].gameObject.transform.localPosition = new Vector3(0, 0, x * roads.Length + roads[currentRoad].gameObject.transform.localPosition.z);
        currentRoad++;
        if (currentRoad > roads.Length - 1)
        {
            currentRoad = 0;
        }
    }

}
