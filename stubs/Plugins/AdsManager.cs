// Stand-in for the ad networks: banners and full-screen ads are printed, and a rewarded video plays
// to its end at once and hands its reward to the game's interface.
using UnityEngine;

public static class AdsManager
{
    /// <summary>The reward of one rewarded video, in coins.</summary>
    public static int rewardCoins = 100;

    public static void ShowBanner()
    {
        Debug.Log("AdsManager: banner shown");
    }

    public static void HideBanner()
    {
        Debug.Log("AdsManager: banner hidden");
    }

    public static void ShowFullAds()
    {
        Debug.Log("AdsManager: full-screen ad shown");
    }

    public static void GetFreeCoins()
    {
        Debug.Log("AdsManager: rewarded video watched, reward " + rewardCoins);
        GameInterface.gameInterface.AddCoins(rewardCoins);
    }
}
