/// <summary>
/// The settings. Mute is kept under the PlayerPrefs key "Mute", which MenuView reads for its icon.
/// </summary>
public class Set
{
    public bool isFirst;

    public bool Mute
    {
        get
        {
            return PreviewLabs.PlayerPrefs.GetBool("Mute");
        }
        set
        {
            PreviewLabs.PlayerPrefs.SetBool("Mute", value);
        }
    }
}
