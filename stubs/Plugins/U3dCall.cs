// Stand-in for the phone and its store: the package check always refuses, and the pages the phone
// would open are printed.
using UnityEngine;

public static class U3dCall
{
    /// <summary>The package check: this stand-in always refuses.</summary>
    public static bool CheckPackage()
    {
        Debug.Log("U3dCall: package check refused");
        return false;
    }

    public static void RateGame()
    {
        Debug.Log("U3dCall: open the store's rating page");
    }

    public static void ShareOther()
    {
        Debug.Log("U3dCall: open the share sheet");
    }

    public static void OpenDownload(string packageName)
    {
        Debug.Log("U3dCall: open the store page of " + packageName);
    }

    public static void ShowLeaderboardsRequested(int maxlevel, int type)
    {
        Debug.Log("U3dCall: open the leaderboards, level " + maxlevel + ", type " + type);
    }

    public static void ShowAchievementsRequested(int maxlevel)
    {
        Debug.Log("U3dCall: open the achievements, level " + maxlevel);
    }
}
