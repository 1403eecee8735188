/*
 * Static facade over game state and platform services. Each lifecycle method stores a GameState in
 * GameR, logs it, and drives ads through AdsManager, while the remaining methods forward straight
 * to U3dCall. The banner is shown when entering the menu and hidden when play loads. A full-screen
 * ad is requested on load, pause, game over, exit to menu and exit.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class GameManagerA  {
    public static void SetGameState(GameState gs)
    {
        GameR.gameState = gs;
    }
    /// <summary>
    /// Replaces the "test" marker that RALMEVELCheck reports, so it must run before that check's
    /// Start.
    /// </summary>
    public static void SetPackage(string pn)
    {
        GameR.packageName = pn;
    }

    public static bool CheckPackage()
    {
        // A false result makes RALMEVELCheck quit the application.
        return U3dCall.CheckPackage();
    }

    public static void RateGame()
    {
        U3dCall.RateGame();
    }
    public static void ShareOther()
    {
        U3dCall.ShareOther();
    }

    public static void OpenDownload(string pName)
    {
        U3dCall.OpenDownload(pName);
    }

    public static void ShowLeaderboardsRequested(int maxlevel, int type)
    {
        U3dCall.ShowLeaderboardsRequested(maxlevel, type);
    }

    public static void ShowAchievementsRequested(int maxlevel)
    {
        U3dCall.ShowAchievementsRequested(maxlevel);
    }

    public static void GameStart(){
        SetGameState (GameState.MENU);
        Debug.Log("RALMEVEL++GameStart");
        AdsManager.ShowBanner ();
    }
    public static void LoadGame()
    {
        SetGameState(GameState.PLAY);
        Debug.Log("RALMEVEL++LoadGame");
        AdsManager.ShowFullAds();
        AdsManager.HideBanner();
    }
    public static void GamePause()
    {
        SetGameState(GameState.PAUSE);
        Debug.Log("RALMEVEL++GamePause");
		AdsManager.ShowFullAds();
    }
    public static void GameOver()
    {
        SetGameState(GameState.OVER);
        Debug.Log("RALMEVEL++GameOver");
        AdsManager.ShowFullAds();
    }

    public static void ExitMenu()
    {
        SetGameState(GameState.MENU);
        Debug.Log("RALMEVEL++ExitMenu");
        AdsManager.ShowFullAds();
        // Here the full-screen ad request comes before the banner returns.
        AdsManager.ShowBanner();

    }
    public static void ExitGame()
    {
        SetGameState(GameState.EXIT);
        Debug.Log("RALMEVEL++ExitGame");
        AdsManager.ShowFullAds();
    }
    public static void GetFreeCoint()
    {
        Debug.Log("RALMEVEL++GetFreeCoint");
        AdsManager.GetFreeCoins();
    }
}
