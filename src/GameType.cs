/// <summary>
/// Four game type values; the menu places a selection marker on each one's button.
/// </summary>
public enum GameType
{
    One,
    Two,
    Time,
    No//无限
    
}
