using UnityEngine;

/// <summary>
/// Plays the music and the sound effects by clip name from Resources. Both stay silent while the
/// stored Mute flag is set. It lives on the start scene's persistent object.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public static SoundManager Instance;
    [HideInInspector]
    public AudioSource bgm;
    AudioSource effects;

    public bool Mute
    {
        get { return StartGame.instance.setManager.set.Mute; }
    }

    void Awake()
    {
        Instance = this;
        bgm = gameObject.AddComponent<AudioSource>();
        bgm.loop = true;
        effects = gameObject.AddComponent<AudioSource>();
    }

    void Update()
    {
        // The menu and the pause panel flip the stored flag; the music follows it.
        bgm.mute = Mute;
    }

    /// <summary>
    /// Loops the named music in place of the music before.
    /// </summary>
    public void PlayBGM(string name)
    {
        bgm.clip = Resources.Load<AudioClip>(name);
        bgm.mute = Mute;
        bgm.Play();
    }

    public void PlayAudio(string name)
    {
        if (!Mute)
        {
            effects.PlayOneShot(Resources.Load<AudioClip>(name));
        }
    }

    /// <summary>
    /// The mix is flat, so the position does not change the sound.
    /// </summary>
    public void PlayAudio(string name, Vector3 position)
    {
        PlayAudio(name);
    }
}
