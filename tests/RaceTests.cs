/*
 * Run races through a Session and check the driving, the HUD and the traffic. The tests press and
 * release the pedals and nitrogen, tilt the phone and wait game time, with Until waiting on a
 * condition for a bounded number of seconds. Driven is the player's car, Hud is its GameView, and
 * Traffic is the pool's list of active AI cars. Most tests wait 3.5 seconds first, because the
 * countdown does not let the car start before then.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using static Session;

public class RaceTests
{
    /// <summary>
    /// Progress along the road, since the driven car heads toward +z.
    /// </summary>
    static float Z { get { return Driven.transform.position.z; } }

    static System.Collections.Generic.List<GameObject> Traffic { get { return PoolManager.Instance.carAIactive; } }

    [Fact]
    public void RaceStartsAtTheSpawnPointAfterTheCountdown()
    {
        Session s = new Session().Race(0, 0);
        // The car is placed in the lane at x 1.5 and has barely moved during the countdown so far.
        Assert.Equal(new Vector3(1.5f, 0, 0).x, Driven.transform.position.x);
        Assert.InRange(Z, 0, 2);
        Assert.Equal("0", Text("txt_Life"));
        Assert.Equal(0.5f, Fill("img_Nitrogen"));
        // The race opens at a speed of 25, with no lives and a half-full nitrogen gauge.
        Assert.Equal("25", Text("txt_CurrentSpeed"));
        Assert.True(Shown("txt_Distance"));
        Assert.False(Shown("txt_RemainTime"));
        Assert.Equal("BGM2", SoundManager.Instance.bgm.clip.name);
        // During the countdown the accelerator takes no presses, and the host reports that instead
        // of pressing.
        Assert.Equal("img_Accel takes no pointer now", s.Host.Do("press img_Accel"));
        // Countdown: the 3 is gone by 1.5 seconds and the 2 by 2.5 seconds, and Hud.start turns
        // true between 2.5 and 3.5 seconds.
        s.Do("wait 1.5");
        Assert.False(Shown("img_3"));
        Assert.True(Shown("img_2"));
        s.Do("wait 1");
        Assert.False(Shown("img_2"));
        Assert.True(Shown("img_1"));
        Assert.False(Hud.start);
        s.Do("wait 1");
        Assert.True(Hud.start);
        Assert.True(Shown("SpawnCar0") && Shown("SpawnCar1"));
        Assert.True(s.Until(() => Traffic.Count > 0, 7));
    }

    [Fact]
    public void PedalsAndTiltDriveTheCar()
    {
        Session s = new Session().Race(0, 3).Do("wait 3.5", "press img_Accel", "wait 3");
        float fast = Driven.CurrentSpeed;
        // Three seconds of throttle pass 50, shift to at least second gear and raise the engine
        // pitch past 1.1.
        Assert.True(fast > 50, "speed " + fast);
        Assert.Equal(((int)fast).ToString(), Text("txt_CurrentSpeed"));
        Assert.True(Driven.m_GearNum >= 2);
        Assert.True(Driven.carAudio.source.pitch > 1.1f);
        // One second tilted at 0.125 moves the car right, from x 1.5 to between 2.3 and 5.
        s.Do("tilt 0.125", "wait 1", "tilt 0");
        Assert.InRange(Driven.transform.position.x, 2.3f, 5f);
        fast = Driven.CurrentSpeed;
        s.Do("release img_Accel", "wait 2");
        // Coasting for 2 seconds loses at least 5 but stays above 30; braking then brings the car
        // to about 25, its starting speed.
        Assert.InRange(Driven.CurrentSpeed, 30, fast - 5);
        s.Do("press img_Brake", "wait 2");
        Assert.InRange(Driven.CurrentSpeed, 23, 27);
    }

    [Fact]
    public void NitrogenBoostsWhileTheGaugeHoldsSome()
    {
        Session s = new Session().Race(0, 3).Do("wait 3.5", "press img_Nitrogen");
        // Nitrogen raises the max torque from 2000 to 7000 and starts the camera effect and its
        // sound.
        Assert.Equal(7000, Driven.m_MaxTorque);
        Assert.True(CamFollow.instance.accelerate && CamFollow.instance.audioSource.isPlaying);
        s.Do("wait 2");
        // The gauge drains by about 0.1 per second, from 0.5 to near 0.3 in 2 seconds.
        Assert.InRange(Fill("img_Nitrogen"), 0.28f, 0.31f);
        s.Do("release img_Nitrogen");
        Assert.Equal(2000, Driven.m_MaxTorque);
        Assert.False(CamFollow.instance.accelerate || CamFollow.instance.audioSource.isPlaying);
        // The 0.3 or so left lasts about 3 seconds, so after 4 the boost has ended by itself with
        // the button still held, and releasing it changes nothing.
        s.Do("press img_Nitrogen", "wait 4");
        Assert.Equal(2000, Driven.m_MaxTorque);
        Assert.False(Hud.useNitrogen || CamFollow.instance.accelerate);
        s.Do("release img_Nitrogen");
        Assert.Equal(2000, Driven.m_MaxTorque);
    }

    [Fact]
    public void ScoreHighSpeedAndDistanceFollowTheSpeed()
    {
        Session s = new Session().Race(0, 3).Do("wait 3.5", "press img_Accel");
        Assert.True(s.Until(() => Shown("img_HightSpeed"), 10));
        int score = Hud.Score;
        s.Do("wait 2");
        // While img_HightSpeed is shown, the score rises by about 20 in 2 seconds.
        Assert.InRange(Hud.Score - score, 19, 21);
        Assert.Equal(Hud.Score.ToString(), Text("txt_Score"));
        // txt_HightSpeed shows the seconds spent at high speed; it is parsed with the invariant
        // culture so that a comma locale does not break the check.
        Assert.InRange(float.Parse(Text("txt_HightSpeed"), System.Globalization.CultureInfo.InvariantCulture), 2f, 2.3f);
        // startPos is private, so reflection reads it to rebuild the distance label: z travelled
        // divided by 1000, with one decimal.
        Vector3 start = (Vector3)typeof(GameView).GetField("startPos", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Hud);
        Assert.Equal(((Z - start.z) / 1000).ToString("0.0"), Text("txt_Distance"));
        s.Do("release img_Accel", "press img_Brake");
        Assert.True(s.Until(() => !Shown("img_HightSpeed"), 5));
        Assert.True(Hud.maxHightTime > 2);
        s.Do("click btn_Pause");
        Assert.Equal(Hud.maxHightTime.ToString("0.0"), Text("txt_HightTimePause"));
        // High-speed coins are 10 per whole second of the longest run; for example, 2.4 seconds
        // gives 20.
        Assert.Equal((int)Hud.maxHightTime * 10, Hud.HightCoins);
    }

    [Fact]
    public void OvertakingAtSpeedCountsAndPaysCoins()
    {
        Session s = new Session().Race(0, 3).Do("wait 3.5", "press img_Accel");
        // The overtake label stays empty until the first pass at speed, then counts X1, X2.
        Assert.True(s.Until(() => Text("txt_Yjwx") != string.Empty, 40));
        Assert.Equal("X1", Text("txt_Yjwx"));
        Assert.True(Shown("txt_AddCoins"));
        Assert.True(s.Until(() => Text("txt_Yjwx") == "X2", 40));
    }

    [Fact]
    public void TimeModeCountsDownWithPickupsInTheLanes()
    {
        Session s = new Session(2).Race(0, 2);
        Assert.True(Shown("txt_RemainTime"));
        Assert.False(Shown("txt_Distance"));
        s.Do("wait 10");
        // Ten seconds into time mode the countdown reads 53.
        Assert.Equal("53", Text("txt_RemainTime"));
        GameObject pickup = Find("AddTime(Clone)");
        Assert.Contains(pickup.transform.position.x, RoadSetting.Instance.roadWay);
        // The time pickup sits in a lane 250 to 301 ahead of the car, and it is moved further on
        // once the car passes it.
        Assert.InRange(pickup.transform.position.z - Z, 250, 301);
        float first = pickup.transform.position.z;
        s.Do("press img_Accel");
        Assert.True(s.Until(() => pickup.transform.position.z != first, 20));
        Assert.True(Z > first && pickup.transform.position.z > Z);
        s.Do("release img_Accel");
        Assert.True(s.Until(() => Shown("img_Over"), 60));
        Assert.Equal("0", Text("txt_RemainTime"));
    }

    [Fact]
    public void TwoWayTrafficComesFromTheSpawnersInTheLanes()
    {
        Session s = new Session().Race(0, 1).Do("wait 12");
        // Type 1 is two-way: cars in the lanes left of x 1 face -z, and the others face +z.
        Assert.InRange(Traffic.Count, 2, 25);
        foreach (GameObject car in Traffic.Where(c => c.GetComponent<CarAI>() != null))
        {
            Vector3 at = car.transform.position;
            Assert.Contains(at.x, RoadSetting.Instance.roadWay);
            Assert.Equal(at.x < 1 ? -1 : 1, car.transform.forward.z, 3);
        }
        // The spawners ride 300 ahead of the driven car.
        Assert.Equal(Z + 300, Object.FindObjectOfType<SpawnParent>().transform.position.z, 1);
        Assert.True(s.Until(() => Traffic.Any(c => c.GetComponent<CarAI>()?.type == AIType.Chanage && c.transform.forward.z < 0), 20));
        CarAI facing = Traffic.Select(c => c.GetComponent<CarAI>()).First(a => a?.type == AIType.Chanage && a.transform.forward.z < 0);
        Way lane = facing.way;
        Assert.True(s.Until(() => facing.way != lane, 40));
        // A lane-changing car ends centred at its Way value minus 0.5, so a Way of 2 means x 1.5.
        Assert.Equal((int)facing.way - 0.5f, facing.transform.position.x, 1);
    }

    [Fact]
    public void SpawnersStopAtTwentyFiveCarsOut()
    {
        Session s = new Session().Race(0, 3);
        // Spawning stops with 25 cars out, and thirty more seconds add none.
        Assert.True(s.Until(() => Traffic.Count == 25, 240));
        s.Do("wait 30");
        Assert.Equal(25, Traffic.Count);
    }

    [Fact]
    public void TrafficBrakesChangesLanesAndGoesBackToThePool()
    {
        Session s = new Session().Race(0, 3).Do("wait 3.5");
        Assert.True(s.Until(() => Traffic.Any(c => c.GetComponent<CarAI>()?.type == AIType.Chanage), 15));
        CarAI changer = Traffic.Select(c => c.GetComponent<CarAI>()).First(a => a != null && a.type == AIType.Chanage);
        Way lane = changer.way;
        Assert.True(s.Until(() => changer.way != lane, 40));
        Assert.Equal((int)changer.way - 0.5f, changer.transform.position.x, 1);
        s.Do("press img_Accel");
        float road = RoadSetting.Instance.roads[0].transform.position.z;
        // A braking car lights lightRed[0]; after the light goes dark the car drops back, is
        // switched off and leaves Traffic more than 15 behind the driven car.
        Assert.True(s.Until(() => Traffic.Any(c => c.GetComponent<CarAI>() != null && c.GetComponent<CarAI>().lightRed[0].activeSelf), 30));
        GameObject lit = Traffic.First(c => c.GetComponent<CarAI>() != null && c.GetComponent<CarAI>().lightRed[0].activeSelf);
        Assert.True(s.Until(() => !lit.GetComponent<CarAI>().lightRed[0].activeSelf, 5));
        Assert.True(s.Until(() => !lit.activeSelf, 5));
        Assert.DoesNotContain(lit, Traffic);
        Assert.True(lit.transform.position.z < Z - 15);
        float moved = RoadSetting.Instance.roads[0].transform.position.z - road;
        // Roads are recycled forward in whole steps of 300.
        Assert.True(moved > 0 && moved % 300 == 0);
    }

    [Fact]
    public void CrashFreezesTheTrafficAndAVideoGivesTheRaceBack()
    {
        Session s = new Session().Race(0, 0).Do("wait 3.5", "press img_Accel");
        // With no lives left, a crash offers img_AddLife, freezes the car as kinematic and
        // disables every traffic AI.
        Assert.True(s.Until(() => Shown("img_AddLife"), 60));
        Assert.True(Driven.m_Rigidbody.isKinematic);
        Assert.All(Traffic, c => Assert.False(c.GetComponent<AI>().enabled));
        float z = Z;
        s.Do("wait 1");
        Assert.Equal(z, Z);
        // The continue timer has drained to about three quarters after one second.
        Assert.InRange(Fill("img_Timer"), 0.7f, 0.76f);
        s.Do("click btn_WatchVideo");
        // Watching the video clears the traffic, unfreezes the car and lets it drive on.
        Assert.Empty(Traffic);
        Assert.False(Driven.m_Rigidbody.isKinematic);
        Assert.True(Hud.start);
        s.Do("wait 4");
        Assert.False(Shown("img_Over"));
        Assert.True(Z > z);
    }

    [Fact]
    public void CrashWithALifeLeftSpendsIt()
    {
        Session s = new Session().Do("click btn_ToMenu", "click btn_ADS", "click btn_Next", "click btn_Scene0", "click btn_Type0", "wait 3.6", "press img_Accel");
        // btn_ADS before the race gives one life; this route clicks through the menu by hand and
        // waits 3.6 seconds.
        Assert.Equal("1", Text("txt_Life"));
        // The crash spends the life instead of opening img_AddLife, and the race goes on.
        Assert.True(s.Until(() => Text("txt_Life") == "0", 60));
        Assert.False(Shown("img_AddLife"));
        Assert.False(Driven.m_Rigidbody.isKinematic);
        Assert.All(Traffic, c => Assert.True(c.GetComponent<AI>().enabled));
        Assert.True(Hud.start);
    }

    [Fact]
    public void PauseStopsTimeAndHoldsSoundAndCamera()
    {
        Session s = new Session().Race(0, 0).Do("wait 3.5", "press img_Accel", "wait 6", "click btn_Pause");
        // Pause sets timeScale to 0, so the car does not move during the wait.
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(GameState.PAUSE, GameR.gameState);
        Assert.Equal(Hud.Score.ToString(), Text("txt_ScorePause"));
        Assert.Equal(Text("txt_Distance"), Text("txt_DistancePause"));
        Assert.Equal(Text("txt_HightSpeed"), Text("txt_HightTimePause"));
        Assert.Equal("0", Text("txt_YjwxPause"));
        float z = Z;
        s.Do("wait 1", "click btn_SetSound");
        Assert.Equal(z, Z);
        // The label reads ON while sound is muted and OFF while it plays.
        Assert.Equal("ON", Text("txt_Sound"));
        Assert.True(Shown("img_NoMusic") && !Shown("img_Music"));
        Assert.True(Driven.carAudio.source.mute && SoundManager.Instance.bgm.mute);
        s.Do("click btn_SetSound");
        Assert.Equal("OFF", Text("txt_Sound"));
        Assert.True(Shown("img_Music") && !Shown("img_NoMusic"));
        Assert.False(Driven.carAudio.source.mute);
        s.Do("click btn_Camera");
        // The camera button switches the follow target to cameraContiner and snaps the camera
        // there; a second press returns it to the car.
        Assert.Same(Hud.cameraContiner, CamFollow.instance.target);
        Assert.Equal(Hud.cameraContiner.position, CamFollow.instance.transform.position);
        s.Do("click btn_Camera", "click btn_Close");
        Assert.Same(Driven.CameraTransform, CamFollow.instance.target);
        // Closing the pause restores timeScale 1, and the car drives on.
        Assert.Equal(1, Time.timeScale);
        Assert.False(Shown("img_Pause"));
        s.Do("wait 1");
        Assert.True(Z > z);
    }

    [Fact]
    public void GameOverPaysTheFiguresAndKeepsTheBestScore()
    {
        Session s = new Session().Race(0, 0).Do("wait 3.5", "press img_Accel");
        Assert.True(s.Until(() => Shown("img_Over"), 70));
        GameView hud = Hud;
        // Payout is the score divided by 100, plus the distance, overtake and high-speed coins;
        // for example, a score of 1234 gives 12 from the score alone.
        int sum = hud.Score / 100 + hud.DistanceCoins + hud.YjwxCoins + hud.HightCoins;
        Assert.Equal((hud.Score / 100).ToString(), Text("txt_scoreCoins"));
        Assert.Equal(hud.DistanceCoins.ToString(), Text("txt_distanceCoins"));
        Assert.Equal(sum.ToString(), Text("txt_CoinsOver"));
        Assert.True(sum > 0);
        Assert.Equal(1000 + sum, Main.playerManager.player.coins);
        // The race score is stored as DXScore and shows as map 0's best score on the map window.
        Assert.Equal(hud.Score, Main.playerManager.player.DXScore);
        Assert.Equal(GameState.OVER, GameR.gameState);
        s.Do("click btn_Menu2", "wait 0.1", "click btn_Next");
        Assert.Equal(hud.Score.ToString(), Text("txt_MapScore0"));
    }

    [Fact]
    public void RestartAndMenuLeaveThePauseWithTimeRunning()
    {
        Session s = new Session().Race(1, 0).Do("wait 2", "click btn_Pause");
        GameView old = Hud;
        // Restart reloads Play1 with a new GameView and timeScale back at 1, even though it was
        // clicked while paused.
        s.Do("click btn_Restart", "wait 0.1");
        Assert.Equal("Play1", Engine.SceneName);
        Assert.NotSame(old, Hud);
        Assert.Equal(1, Time.timeScale);
        // Leaving through the pause menu also restores timeScale and rebuilds the menu on the
        // first car.
        s.Do("click btn_Pause", "click btn_Menu", "wait 0.1");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("Menu", Engine.SceneName);
        Assert.Equal("BYD", Text("txt_CarName"));
        Assert.NotNull(Find("Car0(Clone)"));
    }
}
