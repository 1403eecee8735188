using UnityEngine;

public class BlobShadowController : MonoBehaviour 
{

	// Update is called once per frame
	void Update () 
    {
        // The shadow sits a fixed 8.246965 units above the parent and faces straight down. It
        // follows the parent's heading but ignores its tilt.
        transform.position = this.transform.parent.position + Vector3.up * 8.246965f;
        transform.rotation = Quaternion.LookRotation(-Vector3.up, this.transform.parent.forward);
	}
}
