using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using static Session;

public class RaceTests
{
    static float Z { get { return Driven.transform.position.z; } }

    static System.Collections.Generic.List<GameObject> Traffic { get { return PoolManager.Instance.carAIactive; } }

    [Fact]
    public void RaceStartsAtTheSpawnPointAfterTheCountdown()
    {
        Session s = new Session().Race(0, 0);
        Assert.Equal(new Vector3(1.5f, 0, 0).x, Driven.transform.position.x);
        Assert.InRange(Z, 0, 2);
        Assert.Equal("0", Text("txt_Life"));
        Assert.Equal(0.5f, Fill("img_Nitrogen"));
        Assert.Equal("25", Text("txt_CurrentSpeed"));
        Assert.True(Shown("txt_Distance"));
        Assert.False(Shown("txt_RemainTime"));
        Assert.Equal("BGM2", SoundManager.Instance.bgm.clip.name);
        Assert.Equal("img_Accel takes no pointer now", s.Host.Do("press img_Accel"));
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
        Assert.True(fast > 50, "speed " + fast);
        Assert.Equal(((int)fast).ToString(), Text("txt_CurrentSpeed"));
        Assert.True(Driven.m_GearNum >= 2);
        Assert.True(Driven.carAudio.source.pitch > 1.1f);
        s.Do("tilt 0.125", "wait 1", "tilt 0");
        Assert.InRange(Driven.transform.position.x, 2.3f, 5f);
        fast = Driven.CurrentSpeed;
        s.Do("release img_Accel", "wait 2");
        Assert.InRange(Driven.CurrentSpeed, 30, fast - 5);
        s.Do("press img_Brake", "wait 2");
        Assert.InRange(Driven.CurrentSpeed, 23, 27);
    }

    [Fact]
    public void NitrogenBoostsWhileTheGaugeHoldsSome()
    {
        Session s = new Session().Race(0, 3).Do("wait 3.5", "press img_Nitrogen");
        Assert.Equal(7000, Driven.m_MaxTorque);
        Assert.True(CamFollow.instance.accelerate && CamFollow.instance.audioSource.isPlaying);
        s.Do("wait 2");
        Assert.InRange(Fill("img_Nitrogen"), 0.28f, 0.31f);
        s.Do("release img_Nitrogen");
        Assert.Equal(2000, Driven.m_MaxTorque);
        Assert.False(CamFollow.instance.accelerate || CamFollow.instance.audioSource.isPlaying);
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
        Assert.InRange(Hud.Score - score, 19, 21);
        Assert.Equal(Hud.Score.ToString(), Text("txt_Score"));
        Assert.InRange(float.Parse(Text("txt_HightSpeed"), System.Globalization.CultureInfo.InvariantCulture), 2f, 2.3f);
        Vector3 start = (Vector3)typeof(GameView).GetField("startPos", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Hud);
        Assert.Equal(((Z - start.z) / 1000).ToString("0.0"), Text("txt_Distance"));
        s.Do("release img_Accel", "press img_Brake");
        Assert.True(s.Until(() => !Shown("img_HightSpeed"), 5));
        Assert.True(Hud.maxHightTime > 2);
    }

    [Fact]
    public void OvertakingAtSpeedCountsAndPaysCoins()
    {
        Session s = new Session().Race(0, 3).Do("wait 3.5", "press img_Accel");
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
        Assert.Equal("53", Text("txt_RemainTime"));
        GameObject pickup = Find("AddTime(Clone)");
        Assert.Contains(pickup.transform.position.x, RoadSetting.Instance.roadWay);
        Assert.InRange(pickup.transform.position.z - Z, 250, 301);
        float first = pickup.transform.position.z;
        s.Do("press img_Accel");
        Assert.True(s.Until(() => pickup.transform.position.z != first, 20));
        Assert.True(Z > first && pickup.transform.position.z > Z);
        s.Do("release img_Accel");
        Assert.True(s.Until(() => Shown("img_Over"), 60));
        Assert.Equal("0", Text("txt_RemainTime"));
    }
}
