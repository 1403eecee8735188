/// <summary>
/// The player's state: coins, the best distance, the car last raced (null on a first launch) and
/// the best score of each scored mode.
/// </summary>
public class Player
{
    public int coins;

    public int score;

    public Car car;

    /// <summary>
    /// Best score of mode One (单向).
    /// </summary>
    public int DXScore;

    /// <summary>
    /// Best score of mode Two (双向).
    /// </summary>
    public int SXScore;

    /// <summary>
    /// Best score of mode Time (计时).
    /// </summary>
    public int JSScore;
}
