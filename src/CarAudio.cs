using System.Collections;
using UnityEngine;

/// <summary>
/// The player car's engine sound. Its pitch follows CarView.Revs, and each gear change dips it for a
/// moment. It is silent while the sound is muted.
/// </summary>
public class CarAudio : MonoBehaviour
{
    [HideInInspector]
    public AudioSource source;
    CarView carView;
    float dip = 1f;

    void Awake()
    {
        source = GetComponent<AudioSource>();
        carView = GetComponent<CarView>();
        source.loop = true;
        source.Play();
    }

    void Update()
    {
        source.mute = SoundManager.Instance.Mute;
        source.pitch = Mathf.Lerp(0.5f, 2f, carView.Revs) * dip;
    }

    /// <summary>
    /// A gear change: the engine sound drops and comes back over a third of a second.
    /// </summary>
    public IEnumerator Chanage()
    {
        dip = 0.7f;
        while (dip < 1f)
        {
            yield return null;
            dip += Time.deltaTime;
        }
        dip = 1f;
    }
}
