/*
 * Drives the car straight ahead at 20 units per second; player is found by tag.
 */
using UnityEngine;

public class PoliceCarAI : AI {
    public GameObject player;
    void Awake()
    {
        player = GameObject.FindGameObjectWithTag("Player");
    }

    void FixedUpdate()
    {
	    transform.Translate(Vector3.forward * Time.deltaTime * 20);
    }
}
