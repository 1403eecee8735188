/// <summary>
/// Where a rewarded ad hands its reward. StartGame sets GameInterfaceSon as the interface.
/// </summary>
public class GameInterface
{
    public static GameInterface gameInterface;

    public void SetInterface(GameInterface gi)
    {
        gameInterface = gi;
    }

    public virtual void AddCoins(int coins)
    {
    }
}
