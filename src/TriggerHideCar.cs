/*
 * Returns AI cars to the pool and hides AddTime pickups that enter this trigger.
 */
using UnityEngine;

public class TriggerHideCar : MonoBehaviour {

    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "AI")
        {
            PoolManager.Instance.HideObject(col.gameObject,true);
        }
        if (col.tag == "AddTime") 
        {
            col.gameObject.SetActive(false);
        }
    }
}
