/*
 * Drive the menu scene through clicks and check what it shows: the title screen, the car carousel
 * with its stat bars, buying cars and maps, map and mode choice, sound, free coins, extra lives,
 * the exit dialog and saved data. Each test starts a Session, clicks buttons by object name and
 * waits game time. It then reads labels, fills and visibility through the Session helpers, or
 * inspects the managers on Main. The player starts with 1000 coins, so several tests set
 * AdsManager.rewardCoins before clicking btn_FreeCoins to afford a purchase.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Session;

public class MenuTests
{
    /// <summary>
    /// A scene load can replace the MenuView, so it is looked up anew on each use.
    /// </summary>
    static MenuView Menu { get { return Object.FindObjectOfType<MenuView>(); } }

    [Fact]
    public void LaunchKeepsTheManagersAndShowsOnlyTheTitle()
    {
        new Session();
        Assert.Equal("Menu", Engine.SceneName);
        Assert.NotNull(Main.carManager);
        Assert.NotNull(Main.mapManager);
        Assert.True(Main.gameObject.activeInHierarchy);
        Assert.Equal(1000, Main.playerManager.player.coins);
        Assert.True(Shown("img_BG"));
        // Text is the name of an object, the lock hint that ShowRacing shows below, not the
        // component.
        foreach (string window in new[] { "img_ToPlay", "img_HintWindow", "img_Load", "img_SelectScene", "img_SecletType", "Text", "img_Exit" })
        {
            Assert.False(Shown(window), window);
        }
    }

    [Fact]
    public void TitleButtonFillsInTheFirstCar()
    {
        new Session().Do("click btn_ToMenu");
        Assert.False(Shown("img_BG"));
        // All four coin labels, txt_PlayerCoins0 to 3, show the same total.
        Assert.All(Enumerable.Range(0, 4), i => Assert.Equal("1000", Text("txt_PlayerCoins" + i)));
        Assert.Equal(new[] { "BYD", "110", "2000", "8", "1" },
            new[] { "txt_CarName", "txt_CarMaxSpeed", "txt_CarPrice", "txt_CarMaxFuel", "txt_CarLife" }.Select(Text));
        Assert.Equal("carLevelSprite1", Find("img_CarLevel").GetComponent<Image>().sprite.name);
        Assert.True(Shown("btn_Next"));
        Assert.False(Shown("btn_BuyCar") || Shown("img_Locked"));
        // Stat bars for the first car: fuel is 8 of 12, and speed, life and nitrogen have fixed
        // fractions.
        Assert.Equal(new[] { 0.55f, 8 / 12f, 0.25f, 0.5f }, new[] { "img_MaxSpeed", "img_MaxFuel", "img_CarLife", "img_MaxNitrogen" }.Select(Fill));
        Assert.Equal(Menu.carContainer, Find("Car0(Clone)").transform.parent);
        Assert.Equal("BGM1", SoundManager.Instance.bgm.clip.name);
        Assert.True(SoundManager.Instance.bgm.isPlaying);
    }

    [Fact]
    public void CarsWrapAndTheirModelsAreCached()
    {
        // btn_LastCar wraps round from the first car to the last one, the locked BMW built from
        // Car2.
        Session s = new Session().Do("click btn_ToMenu", "click btn_LastCar");
        Assert.Equal("BMW", Text("txt_CarName"));
        Assert.True(Shown("btn_BuyCar") && Shown("img_Locked"));
        Assert.False(Shown("btn_Next"));
        // The bars ease toward the new car's values: still below 0.6 right after the click, and
        // full after a second.
        Assert.InRange(Fill("img_MaxSpeed"), 0.56f, 0.6f);
        s.Do("wait 1");
        Assert.Equal(1f, Fill("img_MaxSpeed"));
        GameObject bmw = Menu.currentCar;
        Assert.Equal("Car2(Clone)", bmw.name);
        // From BMW, two steps forward wrap through BYD to CAMARO, and a third returns to BMW and
        // reuses its cached model, so only three models exist.
        s.Do("click btn_NextCar", "click btn_NextCar", "wait 1");
        Assert.Equal("CAMARO", Text("txt_CarName"));
        Assert.False(bmw.activeSelf);
        s.Do("click btn_NextCar");
        Assert.Equal("BMW", Text("txt_CarName"));
        Assert.Same(bmw, Menu.currentCar);
        Assert.Equal(3, Menu.carObject.Count);
        // Right after the return, the speed bar is still on its way up from CAMARO's value.
        Assert.InRange(Fill("img_MaxSpeed"), 0.76f, 0.8f);
    }

    [Fact]
    public void BuyingACarNeedsItsPrice()
    {
        // CAMARO costs more than 1000, so this first purchase does nothing and the coins stay at
        // 1000.
        Session s = new Session().Do("click btn_ToMenu", "click btn_NextCar", "click btn_BuyCar");
        Assert.True(Main.carManager.currentCar.Locked);
        Assert.Equal("1000", Text("txt_PlayerCoins0"));
        AdsManager.rewardCoins = 5000;
        // With 6000 coins the purchase goes through and leaves 2000, so CAMARO costs 4000; the car
        // is then owned, and Next replaces Buy.
        s.Do("click btn_FreeCoins", "click btn_BuyCar");
        Assert.False(Main.carManager.cars[1].Locked);
        Assert.Equal("2000", Text("txt_PlayerCoins2"));
        Assert.True(Shown("btn_Next"));
        Assert.False(Shown("btn_BuyCar"));
    }

    [Fact]
    public void MapWindowShowsLocksPricesScoresAndMarkers()
    {
        new Session().Do("click btn_ToMenu", "click btn_Next");
        Assert.True(Shown("img_SelectScene"));
        // Maps 2 and 3 start locked, the first map costs 100, and there are only three score
        // labels.
        Assert.Equal(new[] { false, false, true, true }, Enumerable.Range(0, 4).Select(i => Shown("img_MapLocked" + i)));
        Assert.Equal(new[] { "100", "500", "5000", "5000" }, Enumerable.Range(0, 4).Select(i => Text("txt_MapCoins" + i)));
        Assert.Equal(new[] { "0", "0", "0" }, Enumerable.Range(0, 3).Select(i => Text("txt_MapScore" + i)));
        Assert.Equal(Find("btn_Scene0").transform.position, Menu.img_SelectedScene.transform.position);
        Assert.Equal(Menu.btn_Type0.transform.position, Menu.img_SelectedType.transform.position);
    }

    [Fact]
    public void BuyingAMapUnlocksItAndMakesItCurrent()
    {
        // At 1000 coins the 5000 map cannot be bought, and map 0 stays current; after a 5000
        // reward the purchase leaves 1000 and selects map 2.
        Session s = new Session().Do("click btn_ToMenu", "click btn_Next", "click btn_BuyMap2");
        Assert.True(Main.mapManager.mapLists[2].Locked);
        Assert.Equal(0, Main.mapManager.currentMap.id);
        AdsManager.rewardCoins = 5000;
        s.Do("click btn_FreeCoins", "click btn_BuyMap2");
        Assert.False(Shown("img_MapLocked2"));
        Assert.Equal(2, Main.mapManager.currentMap.id);
        Assert.Equal(1000, Main.playerManager.player.coins);
        Assert.Equal(Find("btn_Scene2").transform.position, Menu.img_SelectedScene.transform.position);
    }

    [Fact]
    public void MapAndModeStartTheRaceWithTheCurrentCar()
    {
        // btn_Next1 takes the map window straight on to the mode window, and each btn_Back0 steps
        // back by one window.
        Session s = new Session().Do("click btn_ToMenu", "click btn_Next", "click btn_Next1");
        Assert.True(Shown("img_SecletType"));
        s.Do("click btn_Back0");
        Assert.True(Shown("img_SelectScene"));
        s.Do("click btn_Back0");
        Assert.False(Shown("img_SelectScene"));
        s.Do("click btn_Next", "click btn_Scene1");
        Assert.True(Shown("img_SecletType"));
        // Mode button 1 on map 1 loads Play1 with GameType.Two and hands the current car to the
        // player; the wait lets the scene load finish.
        s.Do("click btn_Type1", "wait 0.1");
        Assert.Equal("Play1", Engine.SceneName);
        Assert.Equal(GameType.Two, Main.mapManager.currentMap.type);
        Assert.Same(Main.carManager.currentCar, Main.playerManager.player.car);
        Assert.NotNull(Find("Car0(Clone)"));
        s.Do("click btn_Pause", "click btn_Menu", "click btn_Next2", "wait 0.1");
        Assert.Equal("Play1", Engine.SceneName);
    }

    [Fact]
    public void SoundButtonFlipsTheStoredMute()
    {
        Session s = new Session().Do("click btn_ToMenu", "click btn_BGM");
        // The mute flag is stored under Mute in PlayerPrefs; muteUI0 shows while sound is muted
        // and muteUI1 while it plays.
        Assert.True(PreviewLabs.PlayerPrefs.GetBool("Mute"));
        Assert.Equal("muteUI0", Menu.btn_BGM.GetComponent<Image>().sprite.name);
        Assert.True(SoundManager.Instance.bgm.mute);
        s.Do("click btn_BGM");
        Assert.Equal("muteUI1", Menu.btn_BGM.GetComponent<Image>().sprite.name);
        Assert.False(SoundManager.Instance.bgm.mute);
    }

    [Fact]
    public void FreeCoinsAddTheRewardToEveryLabel()
    {
        Session s = new Session().Do("click btn_ToMenu", "click btn_FreeCoins");
        // The default reward is 100 coins, and each of the three FREES buttons adds another 100,
        // giving 1400.
        Assert.Equal("1100", Text("txt_PlayerCoins3"));
        s.Do("click btn_FREES0", "click btn_FREES1", "click btn_FREES2");
        Assert.Equal(1400, Main.playerManager.player.coins);
        Assert.Equal("1400", Text("txt_PlayerCoins0"));
    }

    [Fact]
    public void AdButtonGivesALifeUpToTheMaximum()
    {
        Session s = new Session().Do("click btn_ToMenu", "click btn_LastCar", "click btn_ADS");
        // Each btn_ADS click adds one life to the current car, up to 3; at the cap the label reads
        // MAX.
        Assert.Equal(1, Main.carManager.currentCar.life);
        Assert.Equal("Life +1", Text("txt_CurrentLife"));
        s.Do("click btn_ADS", "click btn_ADS", "click btn_ADS");
        Assert.Equal(3, Main.carManager.currentCar.life);
        Assert.Equal("MAX", Text("txt_CurrentLife"));
    }

    [Fact]
    public void ShowRacingOffersTheModesOrTheLockHint()
    {
        Session s = new Session().Do("click btn_ToMenu", "click btn_ADS");
        MenuViewPresenter presenter = (MenuViewPresenter)Main.viewDic[MenuViewPresenter.Vname];
        // With the unlocked first car, ShowRacing opens the mode window, disables the ad button
        // and hides the car; with the locked BMW it shows the Text hint instead and keeps the car
        // visible.
        presenter.ShowRacing();
        s.Do("wait 0.5");
        Assert.True(Shown("img_ToPlay"));
        Assert.False(Menu.btn_ADS.interactable);
        Assert.False(Shown("carContainer"));
        s.Do("click btn_Back1", "click btn_LastCar");
        presenter.ShowRacing();
        Assert.True(Shown("Text"));
        Assert.True(Shown("carContainer"));
    }

    [Fact]
    public void ExitDialogAndMoreGames()
    {
        Session s = new Session().Do("click btn_ToMenu", "click btn_Exit");
        // The exit dialog hides the car; btn_MoreGame reuses img_Exit but without the yes button.
        Assert.True(Shown("yes") && Shown("no"));
        Assert.False(Shown("carContainer"));
        s.Do("click no");
        Assert.False(Shown("img_Exit"));
        Assert.True(Shown("carContainer"));
        s.Do("click btn_MoreGame");
        Assert.True(Shown("img_Exit"));
        Assert.False(Shown("yes"));
        s.Do("click game1", "click game2", "click close");
        Assert.Contains("U3dCall: open the store page of com.sniper.shooter.killer.wl", Engine.Log);
        s.Do("click btn_Exit", "click yes");
        // Answering yes quits, and that stops the host.
        Assert.True(s.Host.Stopped);
    }

    [Fact]
    public void RacingButtonShowsTheLoadingWindow()
    {
        new Session().Do("click btn_ToMenu", "click btn_Racing");
        Assert.True(Shown("img_Load"));
    }

    [Fact]
    public void SavedDataSurvivesARestart()
    {
        Session s = new Session();
        AdsManager.rewardCoins = 9000;
        s.Do("click btn_ToMenu", "click btn_FreeCoins", "click btn_LastCar", "click btn_BuyCar", "click btn_BuyMap3", "click btn_BGM");
        // The second Session reuses the first one's data directory, so all purchases are loaded
        // back: 10000 coins, less 5000 for the map, leave BMW at 4000 and 1000 over.
        new Session(1, s.Dir).Do("click btn_ToMenu", "click btn_Next");
        Assert.Equal(1000, Main.playerManager.player.coins);
        Assert.False(Main.carManager.cars[2].Locked);
        Assert.False(Shown("img_MapLocked3"));
        Assert.True(SoundManager.Instance.Mute);
    }
}
