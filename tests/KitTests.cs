/*
 * Exercise the kit-level pieces of the game through a Session: the state hooks, the ad and phone
 * calls, the package check, analytics, the persistent loader and a few small animated behaviours.
 * Each test builds a fresh Session and drives it with scripted clicks and waits. It then checks
 * GameR.gameState, objects found by name, or the lines collected in Engine.Log. The ordering
 * checks rely on Engine.Log keeping its lines in the order they were written, so an earlier line
 * has a lower index.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Session;

public class KitTests
{
    /// <summary>
    /// LastIndexOf finds the most recent copy of a line and gives -1 when it never appeared, so a
    /// later-than check fails if the later line is missing.
    /// </summary>
    static int Index(string line) { return Engine.Log.LastIndexOf(line); }

    [Fact]
    public void PhaseHooksSetTheStateAndCallTheAdsAndThePhone()
    {
        Session s = new Session().Do("click btn_ToMenu");
        Assert.Equal(GameState.MENU, GameR.gameState);
        Assert.True(Index("AdsManager: banner shown") > Index("RALMEVEL++GameStart"));
        s.Do("click btn_Exit");
        Assert.Equal(GameState.EXIT, GameR.gameState);
        // Closing the exit dialog with no and collecting free coins both leave the state at EXIT;
        // only the race start below moves it on.
        s.Do("click no", "click btn_FreeCoins");
        Assert.Equal(GameState.EXIT, GameR.gameState);
        s.Race(0, 0);
        Assert.Equal(GameState.PLAY, GameR.gameState);
        // The last full-screen ad line must come before the last banner-hidden line.
        Assert.True(Index("AdsManager: banner hidden") > Index("AdsManager: full-screen ad shown"));
        s.Do("click btn_Pause");
        Assert.Equal(GameState.PAUSE, GameR.gameState);
        GameManagerA.ExitMenu();
        Assert.Equal(GameState.MENU, GameR.gameState);
        Assert.Equal("AdsManager: banner shown", Engine.Log.Last());
        GameManagerA.RateGame();
        GameManagerA.ShareOther();
        GameManagerA.ShowLeaderboardsRequested(3, 1);
        GameManagerA.ShowAchievementsRequested(3);
        // Skip keeps only the last four log lines, so the four calls above must together leave
        // exactly these lines, in call order.
        Assert.Equal(new[] { "U3dCall: open the store's rating page", "U3dCall: open the share sheet",
            "U3dCall: open the leaderboards, level 3, type 1", "U3dCall: open the achievements, level 3" }, Engine.Log.Skip(Engine.Log.Count - 4));
        Assert.False(GameManagerA.CheckPackage());
    }

    [Fact]
    public void PackageCheckLogsTheMissingSetupAndQuits()
    {
        Session s = new Session();
        // A package name of test and a null interface make the check log both errors within one
        // frame and ask the host to stop.
        GameR.packageName = "test";
        GameInterface.gameInterface = null;
        new GameObject("check").AddComponent<RALMEVELCheck>();
        s.Host.Frames(1);
        Assert.Contains("Error: Package Name Not Set", Engine.Log);
        Assert.Contains("Error: GameInterface Not Set", Engine.Log);
        Assert.True(s.Host.Stopped);
    }

    [Fact]
    public void AnalyticsSendsTheStartEventInASessionOfItsOwn()
    {
        new Session();
        // Where keeps only the analytics lines, so the start event must sit alone between one
        // session start and its stop.
        Assert.Equal(new[] { "GoogleAnalyticsV4: start session", "GoogleAnalyticsV4: event StartGame / Start / SG / 1", "GoogleAnalyticsV4: stop session" },
            Engine.Log.Where(l => l.StartsWith("GoogleAnalyticsV4")));
    }

    [Fact]
    public void OnlyTheFirstLoadLevelUnDestroySurvives()
    {
        Session s = new Session();
        GameObject first = LoadLevelUnDestroy.Instance;
        // The short wait lets the menu scene load finish before the copies of the loader are
        // counted.
        s.Race(0, 0).Do("click btn_Pause", "click btn_Menu", "wait 0.1");
        Assert.True(first);
        Assert.Single(Engine.Objects, go => go.name == "LoadLevelUnDestroy");
    }

    [Fact]
    public void SmallBehavioursMoveAsTheirCommentsSay()
    {
        Session s = new Session();
        MenuView menu = Object.FindObjectOfType<MenuView>();
        s.Do("wait 0.45");
        // Partway through its bob the coin sits 17 to 20 units up and the ad button is scaled
        // about 1.18; both are back at rest after 1.05 seconds.
        Assert.InRange(Find("img_Coin").transform.localPosition.y, 17, 20);
        Assert.InRange(Find("btn_ADS").transform.localScale.x, 1.17f, 1.2f);
        s.Do("wait 0.6");
        Assert.Equal(0, Find("img_Coin").transform.localPosition.y, 1);
        Assert.Equal(1, Find("btn_ADS").transform.localScale.x, 3);

        menu.HintWindow(true);
        // The hint window opens at the top, y 720 with this Screen, and slides to 0 within 1.1
        // seconds; reopening it after a close starts from the top again.
        Assert.Equal(Screen.height, Find("img_HintWindow").transform.localPosition.y);
        s.Do("wait 1.1");
        Assert.Equal(0, Find("img_HintWindow").transform.localPosition.y, 1);
        menu.HintWindow(false);
        menu.HintWindow(true);
        Assert.Equal(Screen.height, Find("img_HintWindow").transform.localPosition.y);

        GameObject label = new GameObject("label", typeof(RectTransform), typeof(Text), typeof(TimeText));
        s.Do("wait 0.5");
        // The label fades by about 1 alpha per second: near 0.5 after half a second, switched off
        // by 1.1 seconds, and near 0.9 just 0.1 seconds after it is switched back on.
        Assert.InRange(label.GetComponent<Text>().color.a, 0.45f, 0.55f);
        s.Do("wait 0.6");
        Assert.False(label.activeSelf);
        label.SetActive(true);
        s.Do("wait 0.1");
        Assert.InRange(label.GetComponent<Text>().color.a, 0.85f, 0.95f);

        s.Race(0, 3).Do("wait 10");
        Transform shadow = Find("Shadow").transform;
        // The shadow must stay 8.246965 above the driven car and point straight down.
        Assert.Equal(Driven.transform.position.y + 8.246965f, shadow.position.y, 4);
        Assert.Equal(-1, shadow.forward.y, 4);
        Assert.True(s.Until(() => Object.FindObjectOfType<PoliceCarAI>() != null, 20));
        PoliceCarAI police = Object.FindObjectOfType<PoliceCarAI>();
        Assert.Same(Driven.gameObject, police.player);
        float z = police.transform.position.z;
        s.Do("wait 1");
        // The police car follows at 20 units of z per second, to the nearest unit.
        Assert.Equal(z + 20, police.transform.position.z, 0);
    }
}
