/*
 * When the player enters, tells the RoadSetting three parents up to move the oldest road segment
 * ahead.
 */
using UnityEngine;

public class TriggerNextRoad : MonoBehaviour {
    RoadSetting roadSetting;
    void Awake()
    {
        roadSetting = transform.parent.parent.parent.GetComponent<RoadSetting>();
    }
    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Player")
        {
            roadSetting.SetNextRoad();
        }
    }
}
