/*
 * Scales the object equally in x and y by the curve value at the elapsed time.
 */
using UnityEngine;

public class ImageScale : MonoBehaviour {
    float timer;
    public AnimationCurve ac;
	
    void Update()
    {
        timer += Time.deltaTime;
        transform.localScale = new Vector3(ac.Evaluate(timer), ac.Evaluate(timer), 1);
    }
}
