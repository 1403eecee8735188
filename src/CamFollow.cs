using UnityEngine;

/// <summary>
/// The race camera. It follows its target every frame and holds back further while the car boosts;
/// it carries the boost sound.
/// </summary>
public class CamFollow : MonoBehaviour
{
    public static CamFollow instance;
    [HideInInspector]
    public CarView carView;
    [HideInInspector]
    public Transform target;
    [HideInInspector]
    public bool accelerate;
    [HideInInspector]
    public AudioSource audioSource;

    void Awake()
    {
        instance = this;
        audioSource = GetComponent<AudioSource>();
    }

    void Update()
    {
        if (target == null)
        {
            return;
        }
        Vector3 goal = accelerate ? target.position - target.forward * 3f : target.position;
        transform.position = Vector3.Lerp(transform.position, goal, Time.deltaTime * 5f);
        transform.rotation = target.rotation;
    }

    /// <summary>
    /// Jumps to the target at once.
    /// </summary>
    public void Move()
    {
        transform.position = target.position;
        transform.rotation = target.rotation;
    }
}
