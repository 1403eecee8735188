/*
 * Bobs a UI element: each frame its local y is its Awake-time y plus 20 times the curve value at
 * the elapsed time.
 */
using UnityEngine;

public class CoinsJump : MonoBehaviour {
    public AnimationCurve ac;
    RectTransform rect;
    float timer;
    Vector3 pos;
	// Use this for initialization
	void Awake () {
        rect = GetComponent<RectTransform>();
        pos = rect.localPosition;
	}
	
    void Update()
    {
        timer += Time.deltaTime;
        rect.localPosition = new Vector3(pos.x, pos.y + ac.Evaluate(timer) * 20);
    }

    
}
