/*
 * Each time the window is enabled, it drops in from one screen height above its rest position and
 * eases down along the curve over one second.
 */
using UnityEngine;
using System.Collections;

public class HintWindowJump : MonoBehaviour {
    RectTransform rect;
    public AnimationCurve ac;
    float h;
	// Use this for initialization
	void Awake () {
        rect = GetComponent<RectTransform>();
        h = rect.localPosition.y + Screen.height;
	}
	
    void OnEnable()
    {
        rect.localPosition = new Vector3(rect.localPosition.x, h, 0);
        StartCoroutine(JumpDown());
    }

    IEnumerator JumpDown()
    {
        float timer = 0;
        while (timer < 1f)
        {
            // Yielding a number waits one frame, as null would; it is not a delay.
            yield return 1f;
            timer += Time.deltaTime;
            rect.localPosition = new Vector3(rect.localPosition.x, h - Screen.height * ac.Evaluate(timer), 0);
        }
    }
}
