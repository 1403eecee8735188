 /*
  * Fades a UI Text from its original color to transparent over one second and then deactivates it;
  * enabling it again restarts the fade.
  */
 using UnityEngine;

public class TimeText : MonoBehaviour {
    float r, g, b;
    float col = 1f;
    UnityEngine.UI.Text t;
	// Use this for initialization
	void Start () {
        t = GetComponent<UnityEngine.UI.Text>();
        r = t.color.r;
        g = t.color.g;
        b = t.color.b;
	}
	
    
    // Update is called once per frame
	void Update () {
	    col-=Time.deltaTime;
        if (col < 0)
        {
            gameObject.SetActive(false);
        }
        t.color = new Color(r, g, b, col);
	}

    void OnEnable()
    {
        col = 1;
    }
}
