/*
 * Trigger on an AI car that shows its red lamps while the player is inside and raises its speed
 * while another AI car is inside.
 */
using UnityEngine;

public class AIBackTrigger : MonoBehaviour {

    CarAI carAI;
    void Awake()
    {
        carAI = transform.root.GetComponent<CarAI>();
    }
    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Player")
        {
            carAI.RedLight(true);
        }
    }

    void OnTriggerStay(Collider col)
    {
        if (col.tag == "AI")
        {
            // Speed grows by 2 per second for as long as the contact lasts, with no upper bound
            // here.
            carAI.speed += Time.deltaTime * 2;
        }
    }

    void OnTriggerExit(Collider col)
    {
        if (col.tag == "Player")
        {
            carAI.RedLight(false);
        }
    }
}
