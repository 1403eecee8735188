/*
 * Loads the player's coins and score from PlayerPrefs and saves coin changes after each add or
 * spend.
 */
using UnityEngine;

public class PlayerManager
{
    public Player player;
	public PlayerManager()
	{
        player = new Player();
        Init();
	}

    public void AddCoins(int num)
    {
        player.coins += num;
        PreviewLabs.PlayerPrefs.SetInt("Coins", player.coins);
    }

    public bool GetCoins(int num)
    {
        // Spends only when affordable: with 1000 coins, 2000 returns false and leaves the balance
        // unchanged, while 1000 leaves 0.
        if (num <= player.coins)
        {
            player.coins -= num;
            PreviewLabs.PlayerPrefs.SetInt("Coins", player.coins);
            return true;
        }
        return false;
    }

    public void Init()
    {
        player.coins = PreviewLabs.PlayerPrefs.GetInt("Coins", 1000);
        player.score = PreviewLabs.PlayerPrefs.GetInt("Distance", 0);
    }
}
