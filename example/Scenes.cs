/*
 * Builds in code the objects that the game's scenes and prefabs hold, and wires them into the
 * game's own components. Register hands Assets to Engine.Build and adds the builders for "Start",
 * "Menu" and "Play0" to "Play3". Assets registers the audio clips, three player cars, the three AI
 * car prefabs with the ObjectPoolList that names them, and the AddTime pickup. The menu and play
 * builders create UI trees and road objects. Fill uses reflection to make one child per named
 * field of a view and store it in that field. Child, Ui, Box, Curve, Set and Place are the shared
 * construction helpers.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// What the game's scene and prefab files hold in Unity, built in code with the game's own
    /// classes: only what the code needs is set by hand; the engine gives every other scene
    /// reference a blank placeholder.
    /// </summary>
    public static class Scenes
    {
        /// <summary>The x of the four lanes, as CarAI's lane changes expect.</summary>
        static readonly float[] lanes = { -0.5f, 0.5f, 1.5f, 2.5f };

        /// <summary>
        /// Each pool name doubles as an asset name. The pool at index 2 is the police car; indexes
        /// 0 and 1 become CarAI types, and the length sizes each SpawnCar's strs.
        /// </summary>
        static readonly string[] pools = { "CarAI0", "CarAI1", "CarAI2" };

        public static void Register()
        {
            Engine.Build(Assets);
            Engine.AddScene("Start", StartScene);
            Engine.AddScene("Menu", MenuScene);
            // All four play scenes use the same builder, so every level gets the same layout.
            for (int i = 0; i < 4; i++)
            {
                Engine.AddScene("Play" + i, PlayScene);
            }
        }

        static void Assets()
        {
            // Each name gets an empty AudioClip, so a load by that name finds a clip.
            foreach (string clip in new[] { "BGM1", "BGM2", "btn_Click", "dong", "Collsion" })
            {
                Engine.AddAsset(clip, new AudioClip());
            }
            // The three player cars differ only in torque, 2000 + 400 × id: 2000, 2400 and 2800.
            for (int id = 0; id < 3; id++)
            {
                GameObject car = new GameObject("Car", typeof(Rigidbody), typeof(AudioSource), typeof(CarAudio));
                car.tag = "Player";
                car.GetComponent<Rigidbody>().mass = 1000;
                Box(car, new Vector3(0.6f, 0.5f, 1.2f), Vector3.zero, false);
                CarView view = car.AddComponent<CarView>();
                view.m_MaxTorque = 2000 + 400 * id;
                view.m_MaxBrake = 5000;
                view.f = 2;
                view.s = 25;
                // The score trigger is 2.6 wide, which is ±1.3 from the car's centre. Lanes are 1
                // apart, so a car in either neighbouring lane is inside it.
                Box(Child("TriggerScore", car), new Vector3(2.6f, 1, 3), Vector3.zero, true).gameObject.AddComponent<TriggerScore>();
                Child("Shadow", car).AddComponent<BlobShadowController>();
                Engine.AddAsset("Car" + id, car);
            }
            // This list is registered below under "ObjectPoolList", the name
            // PoolManager.InitAllPool loads.
            ObjectPoolList list = ScriptableObject.CreateInstance<ObjectPoolList>();
            list.PoolList = new System.Collections.Generic.List<ObjectPool>();
            for (int i = 0; i < pools.Length; i++)
            {
                GameObject ai = new GameObject("CarAI");
                ai.tag = "AI";
                Box(ai, new Vector3(0.6f, 0.5f, 1.2f), Vector3.zero, false);
                // The police car gets no CarAI, no lights and no back trigger; indexes 0 and 1 get
                // CarAI types (AIType)0 and (AIType)1.
                if (i == 2)
                {
                    ai.AddComponent<PoliceCarAI>();
                }
                else
                {
                    CarAI carAI = ai.AddComponent<CarAI>();
                    carAI.type = (AIType)i;
                    carAI.lightRed = new[] { Child("LightRed0", ai), Child("LightRed1", ai) };
                    // The brake lights start switched off.
                    Array.ForEach(carAI.lightRed, light => light.SetActive(false));
                    // The back trigger is 1.5 deep and centred 1.4 back, so it spans z from -2.15
                    // to -0.65. The body's 1.2-long box ends at -0.6, so the trigger starts just
                    // behind it.
                    Box(Child("AIBackTrigger", ai), new Vector3(0.6f, 1, 1.5f), new Vector3(0, 0, -1.4f), true).gameObject.AddComponent<AIBackTrigger>();
                }
                Engine.AddAsset(pools[i], ai);
                // The pool entry holds the same prefab object that was registered under the same
                // name.
                list.PoolList.Add(new ObjectPool { name = pools[i], prefab = ai });
            }
            Engine.AddAsset("ObjectPoolList", list);
            GameObject addTime = new GameObject("AddTime");
            addTime.tag = "AddTime";
            Box(addTime, new Vector3(0.5f, 0.5f, 0.5f), Vector3.zero, false);
            Engine.AddAsset("AddTime", addTime);
        }

        static void StartScene()
        {
            // StartGame and SoundManager share one object.
            new GameObject("StartGame", typeof(StartGame), typeof(SoundManager));
            GameObject analytics = new GameObject("Analitycs", typeof(GoogleAnalyticsV4));
            // Analitycs is given the GoogleAnalyticsV4 component of its own object.
            analytics.AddComponent<Analitycs>().googleAnalyticsV4 = analytics.GetComponent<GoogleAnalyticsV4>();
        }

        static void MenuScene()
        {
            GameObject canvas = Ui("Canvas", null, true);
            GameObject container = new GameObject("carContainer");
            container.transform.position = new Vector3(0, 0, 5);
            // The exit panel starts inactive, as does the hint window.
            MoreGame more = Ui("img_Exit", canvas, false).AddComponent<MoreGame>();
            more.CarContainer = container;
            GameObject ads = Ui("btn_ADS", canvas, true);
            ads.AddComponent<Image>();
            // The points are (time, value) pairs: this curve swells from 1 to 1.2 at half time and
            // returns to 1, while the coin's curve rises from 0 to 1 and falls back to 0.
            ads.AddComponent<ImageScale>().ac = Curve(0, 1, 0.5f, 1.2f, 1, 1);
            Ui("img_Coin", canvas, true).AddComponent<CoinsJump>().ac = Curve(0, 0, 0.5f, 1, 1, 0);
            GameObject hint = Ui("img_HintWindow", canvas, false);
            hint.AddComponent<HintWindowJump>().ac = Curve(0, 0, 1, 1);
            new GameObject("LoadLevelUnDestroy", typeof(LoadLevelUnDestroy));

            MenuView view = canvas.AddComponent<MenuView>();
            view.img_Exit = more;
            view.carContainer = container.transform;
            // The Button goes on btn_ADS, which already got an Image above.
            view.btn_ADS = ads.AddComponent<Button>();
            view.img_HintWindow = hint;
            view.img_BG = Ui("img_BG", canvas, true);
            // The return to menu button sits inside the background panel.
            Fill(view, view.img_BG, "btn_ToMenu");
            view.img_ToPlay = Ui("img_ToPlay", canvas, false);
            view.img_Load = Ui("img_Load", canvas, false);
            view.Text = Ui("Text", canvas, false);
            view.img_SelectScene = Ui("img_SelectScene", canvas, false);
            view.img_SecletType = Ui("img_SecletType", canvas, false);
            // Scene and type buttons share columns 0 to 3, which Place sets 200 apart.
            for (int i = 0; i < 4; i++)
            {
                Place(Fill(view, view.img_SelectScene, "btn_Scene" + i), i);
                Place(Fill(view, view.img_SecletType, "btn_Type" + i), i);
            }
        }

        static void PlayScene()
        {
            // The spawn point is at lanes[2], x 1.5, the third lane.
            new GameObject("SpawnPoint").transform.position = new Vector3(lanes[2], 0, 0);

            RoadSetting road = new GameObject("RoadSetting").AddComponent<RoadSetting>();
            // roadWay and lanes are the same array, so a change made through either one is seen by
            // both.
            road.roadWay = lanes;
            road.x = 100;
            road.roads = new GameObject[3];
            // Three road segments sit at z 0, 100 and 200.
            for (int i = 0; i < 3; i++)
            {
                road.roads[i] = Child("Road" + i, road.gameObject);
                road.roads[i].transform.localPosition = new Vector3(0, 0, 100 * i);
                GameObject trigger = Child("TriggerNextRoad", Child("Ground", road.roads[i]));
                // Each next-road trigger sits 50 into its segment, half of the 100 spacing.
                trigger.transform.localPosition = new Vector3(1, 0, 50);
                Box(trigger, new Vector3(10, 4, 4), Vector3.zero, true).gameObject.AddComponent<TriggerNextRoad>();
            }

            GameObject cam = new GameObject("Main Camera", typeof(AudioSource), typeof(CamFollow));
            GameObject hide = Child("TriggerHideCar", cam);
            // The hide trigger rides 15 behind the camera and is 12 wide.
            hide.transform.localPosition = new Vector3(0, 0, -15);
            Box(hide, new Vector3(12, 4, 2), Vector3.zero, true).gameObject.AddComponent<TriggerHideCar>();

            SpawnParent spawn = new GameObject("SpawnParent").AddComponent<SpawnParent>();
            spawn.spawnTime = Child("SpawnTime", spawn.gameObject);
            // Set also reaches a field that is not public, which a plain assignment could not.
            Set(spawn.spawnTime.AddComponent<SpawnTime>(), "AddTime", Resources.Load("AddTime"));
            spawn.spawnTime.SetActive(false);
            spawn.spawnCars = new GameObject[2];
            for (int i = 0; i < 2; i++)
            {
                spawn.spawnCars[i] = Child("SpawnCar" + i, spawn.gameObject);
                // SpawnCar0 sits at lanes[1], x 0.5 and z 0; SpawnCar1 sits at lanes[3], x 2.5 and
                // z 40.
                spawn.spawnCars[i].transform.localPosition = new Vector3(lanes[1 + 2 * i], 0, 40 * i);
                // strs has one entry per pool, three in all, each starting at zero.
                Box(spawn.spawnCars[i], new Vector3(1, 2, 4), Vector3.zero, true).gameObject.AddComponent<SpawnCar>().strs = new int[pools.Length];
                spawn.spawnCars[i].SetActive(false);
            }

            GameObject canvas = Ui("Canvas", null, true);
            GameView view = canvas.AddComponent<GameView>();
            view.ac = Curve(0, 0, 1, 1);
            Fill(view, Ui("img_HightSpeed", canvas, false), "txt_HightSpeed");
            // Each value panel is built inside an active box panel.
            Fill(view, Ui("img_Distance", Ui("img_DistanceBox", canvas, true), true), "txt_Distance");
            Fill(view, Ui("img_RemainTime", Ui("img_RemainTimeBox", canvas, true), true), "txt_RemainTime");
            view.img_Pause = Ui("img_Pause", canvas, false);
            view.img_AddLife = Ui("img_AddLife", canvas, false);
            view.img_Over = Ui("img_Over", canvas, false);
            Fill(view, view.img_Pause, "txt_ScorePause", "txt_DistancePause", "txt_YjwxPause", "txt_HightTimePause",
                "btn_Close", "btn_SetSound", "txt_Sound", "img_Music", "img_NoMusic", "btn_Restart", "btn_Menu");
            Fill(view, view.img_Over, "txt_ScoreOver", "txt_DistanceOver", "txt_YjwxOver", "txt_HightTimeOver", "txt_CoinsOver",
                "txt_scoreCoins", "txt_distanceCoins", "txt_yjwxCoins", "txt_hightTimeCoins", "btn_Restart2", "btn_Menu2");
            Fill(view, view.img_AddLife, "btn_WatchVideo", "img_Timer");
            // Fill makes txt_AddCoins active, so it is switched off afterwards. This works for any
            // field type, since Fill returns a component in every case.
            Fill(view, Ui("img_AddCoins", canvas, true), "txt_AddCoins").gameObject.SetActive(false);
            GameObject mount = new GameObject("cameraContiner", typeof(CameraContiner));
            mount.transform.position = new Vector3(0, 3, -6);
            view.cameraContiner = mount.transform;
        }

        static GameObject Child(string name, GameObject parent)
        {
            GameObject go = new GameObject(name);
            // With worldPositionStays false, the child starts at zero local position under its
            // parent.
            go.transform.SetParent(parent.transform, false);
            return go;
        }

        static GameObject Ui(string name, GameObject parent, bool active)
        {
            GameObject go = new GameObject(name, typeof(RectTransform));
            if (parent != null)
            {
                go.transform.SetParent(parent.transform, false);
            }
            // Activation is set after parenting, so an active child under an inactive panel still
            // does not show.
            go.SetActive(active);
            return go;
        }

        static BoxCollider Box(GameObject go, Vector3 size, Vector3 center, bool trigger)
        {
            BoxCollider box = go.AddComponent<BoxCollider>();
            box.size = size;
            box.center = center;
            box.isTrigger = trigger;
            return box;
        }

        /// <summary>A curve through (time, value) pairs.</summary>
        static AnimationCurve Curve(params float[] points)
        {
            // Numbers are paired in order and an odd last number is dropped: Curve(0, 0, 1, 1)
            // gives keys (0, 0) and (1, 1).
            Keyframe[] keys = new Keyframe[points.Length / 2];
            for (int i = 0; i < keys.Length; i++)
            {
                keys[i] = new Keyframe(points[2 * i], points[2 * i + 1]);
            }
            return new AnimationCurve(keys);
        }

        static void Set(object target, string field, object value)
        {
            // A field name the target lacks makes GetField return null, and SetValue then throws
            // NullReferenceException.
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
        }

        /// <summary>
        /// Makes the objects of the owner's fields of those names inside a panel; returns the last.
        /// </summary>
        static Component Fill(MonoBehaviour owner, GameObject panel, params string[] fields)
        {
            Component last = null;
            foreach (string field in fields)
            {
                GameObject go = Ui(field, panel, true);
                // Only public instance fields are found here, so each name must match an owner's
                // public field exactly.
                Type type = owner.GetType().GetField(field).FieldType;
                if (type == typeof(Button))
                {
                    go.AddComponent<Image>();
                }
                // A GameObject field stores the object itself and yields its transform as the
                // result; any other field type gets a new component of that type, such as Text.
                last = type == typeof(GameObject) ? go.transform : go.AddComponent(type);
                Set(owner, field, type == typeof(GameObject) ? (object)go : last);
            }
            return last;
        }

        static void Place(Component button, int column)
        {
            // Column times 200 sets x to 0, 200, 400 or 600 and resets y and z to 0.
            button.transform.localPosition = new Vector3(200 * column, 0, 0);
        }
    }
}
