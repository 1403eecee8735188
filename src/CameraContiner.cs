using UnityEngine;

/// <summary>
/// The second camera view: it travels with the car, at the offset it has in the scene.
/// </summary>
public class CameraContiner : MonoBehaviour
{
    public static CameraContiner Instance;
    [HideInInspector]
    public Transform car;
    Vector3 offset;

    void Awake()
    {
        Instance = this;
        offset = transform.position;
    }

    void Update()
    {
        if (car != null)
        {
            transform.position = car.position + offset;
        }
    }
}
