/*
 * Runs the in-race HUD and controls for one car. Update reads steering and throttle from keys or
 * device tilt, and FixedUpdate passes them to carView, sending zeros until start is set. Update
 * also keeps score, distance, high-speed streaks, the yjwx count and the timed-mode countdown,
 * which the coin properties convert into the pause and game-over panels. Button clicks and presses
 * on the accel, brake and nitrogen images are reported as ViewEvent values through myClick, and
 * the click handlers also set Time.timeScale. StartClick slides the intro image away and shows a
 * 3-2-1 countdown before it sets start and records the start position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameView : MonoBehaviour
{
    /// <summary>
    /// The optional object carries extra data: a bool for Accelerate, a GameOverArgs for GameOver,
    /// and null for the other events raised here.
    /// </summary>
    public delegate void ViewDelegate(ViewEvent v, object o = null);

    /// <summary>
    /// Sampled from 0 to about 1 by MoveTime and MoveScore to animate the countdown digits and the
    /// coin popup.
    /// </summary>
    public AnimationCurve ac;

    [HideInInspector]
    public CarView carView;

    /// <summary>
    /// Chooses the input branch in Update: KEY reads Unity axes and the W and S keys, PHONE reads
    /// tilt. Awake resets it to PHONE whatever the Inspector says.
    /// </summary>
    public InputType IT = InputType.PHONE;

    public Image img_Accel,img_Brake,img_Nitrogen;

    /// <summary>
    /// Throttle for carView.Move. In PHONE mode only OnDown and OnUp set it. In KEY mode Update
    /// overwrites it every frame from the Vertical axis unless nitrogen is in use.
    /// </summary>
    [HideInInspector]
    public float accel = 0;
    /// <summary>
    /// Held at 0 or 1 by the brake image or the S key.
    /// </summary>
    float brake;
    float steer;

    public Text txt_Sound;

    public Button btn_Pause, btn_SetSound;

    public Button btn_Restart, btn_Restart2, btn_Menu,btn_Menu2, btn_Close, btn_Start,btn_WatchVideo,btn_Camera;

    public Text txt_CurrentSpeed, txt_Distance, txt_Yjwx, txt_Life, txt_Score, txt_AddCoins, txt_HightSpeed, txt_RemainTime,

    txt_ScorePause, txt_DistancePause, txt_YjwxPause, txt_HightTimePause,

    txt_ScoreOver, txt_DistanceOver, txt_YjwxOver,txt_HightTimeOver, txt_CoinsOver,

    txt_scoreCoins, txt_distanceCoins,txt_yjwxCoins,txt_hightTimeCoins;
    
    public GameObject img_Pause,img_AddLife,img_Over;

    public Image img_Timer,img_Music,img_NoMusic;

    public Transform cameraContiner;
    /// <summary>
    /// img is the intro panel slid off-screen by StartClick. img_3, img_2 and img_1 are the
    /// countdown digits.
    /// </summary>
    public RectTransform img_3, img_2, img_1,img;
    
    /// <summary>
    /// 游戏是否开始
    /// </summary>
    [HideInInspector]
    public bool start = false;

    /// <summary>
    /// Seconds left in timed mode. Update resets it to 60 when it reaches zero.
    /// </summary>
    [HideInInspector]
    public float remaintime = 60;
    
    /// <summary>
    /// 游戏币的数量
    /// </summary>
    [HideInInspector]
    public int coins;
    
    /// <summary>
    /// 加速度感应系数
    /// </summary>
    float accelSensibility = 8;

    /// <summary>
    /// Smoothing time in seconds for tilt. The Lerp factor is deltaTime / 0.4, so at 60 fps each
    /// frame moves about 4% of the way toward the new reading.
    /// </summary>
    float accelSmooth = 0.4f;

    /// <summary>
    /// Countdown in seconds for the add-life window, owned by RotateImg.
    /// </summary>
    float timer;

    Vector3 startPos;

    /// <summary>
    /// Set by the watch-video button so that RotateImg skips ShowOver when its countdown ends.
    /// RotateImg clears it afterwards.
    /// </summary>
    bool stop;

    [HideInInspector]
    public bool isTimeGame;
    [HideInInspector]
    public bool useNitrogen = false;

    /// <summary>
    /// Nitrogen left, drained by one per second of boost. The bar treats 10 as full.
    /// </summary>
    [HideInInspector]
    float maxNitrogen;

    /// <summary>
    /// Time spent at speed 60 or more, converted into one point per 0.1 s.
    /// </summary>
    float scoreTimer;

    int score;
    float distance;
    /// <summary>
    /// Length of the current streak at speed 80 or more. maxHightTime keeps the best streak that
    /// has ended.
    /// </summary>
    float hightTime;

    /// <summary>
    /// Raised by ShowAddCoins; each one is worth 20 coins.
    /// </summary>
    int yjwxNum;

    [HideInInspector]
    public float maxHightTime;
    
    //加速度感应系统
    Vector3 curAc = Vector3.zero;//当前加速度
    float GetAxisH = 0;//重力影响方向盘的值

    /// <summary>
    /// Every raise first checks it for null, so the view still runs with no subscribers.
    /// </summary>
    public event ViewDelegate myClick;

    private void Awake()
    {
        // Attaches the presenter at runtime, so the scene does not need one placed on this object.
        gameObject.AddComponent<GameViewPresenter>();
        btn_Pause.GetComponent<Button>().onClick.AddListener(OnBtnPauseClick);
        btn_SetSound.GetComponent<Button>().onClick.AddListener(OnBtnSetSoundClick);
        btn_Close.GetComponent<Button>().onClick.AddListener(OnBtnCloseClick);
        btn_Menu.GetComponent<Button>().onClick.AddListener(OnBtnMenuClick);
        btn_Menu2.GetComponent<Button>().onClick.AddListener(OnBtnMenuClick);
        btn_Restart.GetComponent<Button>().onClick.AddListener(OnRestartClick);
        btn_Restart2.GetComponent<Button>().onClick.AddListener(OnRestartClick);
        btn_Start.GetComponent<Button>().onClick.AddListener(OnBtnStartClick);
        btn_WatchVideo.onClick.AddListener(OnBtnWatchVideoClick);
        btn_Camera.onClick.AddListener(OnBtnCameraClick);

        // All three images share OnDown and OnUp, which branch on the GameObject name, so the
        // scene objects must keep the names img_Nitrogen, img_Accel and img_Brake.
        EventTriggerListener.Get(img_Nitrogen.gameObject).onDown = OnDown;
        EventTriggerListener.Get(img_Nitrogen.gameObject).onUp = OnUp;
        EventTriggerListener.Get(img_Accel.gameObject).onDown = OnDown;
        EventTriggerListener.Get(img_Accel.gameObject).onUp = OnUp;
        EventTriggerListener.Get(img_Brake.gameObject).onDown = OnDown;
        EventTriggerListener.Get(img_Brake.gameObject).onUp = OnUp;
        
        start = false;
        // Touch throttle and brake ignore pointer raycasts until StartClick turns them back on
        // after the countdown.
        img_Accel.raycastTarget = false;
        img_Brake.raycastTarget = false;
        IT = InputType.PHONE;
    }

    /// <summary>
    /// 当前分数
    /// </summary>
    public int Score
    {
        get { return score; }
        set
        {
            score = value;
            txt_Score.text = score.ToString();
        }
    }

    /// <summary>
    /// 分数换算出来的游戏币数量
    /// </summary>
    public int ScoreCoins
    {
        // Integer division: 250 points give 2 coins.
        get { return score / 100; }
    }

    /// <summary>
    /// 距离换算出来的游戏币数量
    /// </summary>
    public int DistanceCoins
    {
        // Truncates after scaling, so a distance of 1.234 gives 123 coins.
        get { return (int)(distance * 100); }
    }

    /// <summary>
    /// 引擎超音速出现数量换算出来的游戏币数量
    /// </summary>
    public int YjwxCoins
    {
        get { return yjwxNum * 20; }
    }

    /// <summary>
    /// 持续高速的时间换算出来的游戏币数量
    /// </summary>
    public int HightCoins
    {
        // Counts the longest high-speed streak; the cast applies before the multiply, so 3.9 s gives
        // 30 coins, not 39.
        get { return (int)Mathf.Max(hightTime, maxHightTime) * 10; }
    }

    public int HightScore
    {
        // Same formula as HightCoins, cast before the multiply.
        get { return (int)Mathf.Max(hightTime, maxHightTime) * 10; }
    }

    /// <summary>
    /// 所有游戏币折算的游戏币数量
    /// </summary>
    public int AllCoins
    {
        // For example, 250 points, distance 1.234, 3 yjwx and a best streak of 3.9 s give 2 + 123
        // + 60 + 30 = 215 coins.
        get { return HightCoins + YjwxCoins + DistanceCoins + ScoreCoins; }
    }

    /// <summary>
    /// 当前氮气的剩余量
    /// </summary>
    public float MaxNitrogen
    {
        get { return maxNitrogen; }
        set
        {
            maxNitrogen = value;
            // 5 units left shows a half-filled bar.
            img_Nitrogen.fillAmount = maxNitrogen / 10;
            // Ends an active boost from inside the setter, so the drain code in Update needs no
            // separate empty check.
            if (maxNitrogen <= 0 && useNitrogen)
            {
                CamFollow.instance.accelerate = false;
                if (myClick != null) { myClick(ViewEvent.Accelerate, false); }
                useNitrogen = false;
            }
        }
    }

    // Use this for initialization
    void Start()
    {
        // The countdown starts by itself. StartClick disables btn_Start first, so a click cannot
        // start a second run at the same time.
        StartCoroutine(StartClick());
        txt_Distance.text = distance.ToString("0.0");
    }

    // Update is called once per frame
    void Update()
    {
        // Input, the timer, scoring and distance run only after the countdown. The speed readout
        // below always runs.
        if (start)
        {
            #region 输入
            if (IT == InputType.KEY)
            {
                steer = Input.GetAxis("Horizontal");
                // While nitrogen is in use, keyboard throttle is ignored, accel keeps its last
                // value and nitrogen drains.
                if (!useNitrogen)
                {
                    accel = Input.GetAxis("Vertical");
                }
                else { MaxNitrogen -= Time.deltaTime; }

                // Key edges only toggle the camera boost and the brake. Brake is never read from
                // an axis.
                if (Input.GetKeyDown(KeyCode.W))
                {
                    CamFollow.instance.accelerate = true;
                }
                if (Input.GetKeyUp(KeyCode.W))
                {
                    CamFollow.instance.accelerate = false;
                }
                if (Input.GetKeyDown(KeyCode.S))
                {
                    brake = 1;
                }
                if (Input.GetKeyUp(KeyCode.S))
                {
                    brake = 0;
                }
            }
            #endregion

            #region 加速度感应系统

            #region   手机采用加速度感应
            if (IT == InputType.PHONE)
            {
                // Throttle is not read in this branch; in PHONE mode it comes only from OnDown and
                // OnUp.
                if (useNitrogen) { MaxNitrogen -= Time.deltaTime; }

                curAc = Vector3.Lerp(curAc, Input.acceleration - Vector3.zero, Time.deltaTime / accelSmooth);//平滑过滤
                // Sideways tilt times 8, clamped: 0.05 gives 0.4 and anything from 0.125 up gives
                // full steer.
                GetAxisH = Mathf.Clamp((curAc.x * accelSensibility), -1, 1);//感应系数
                steer = GetAxisH;//水平加速度值
                steer = Mathf.Clamp(steer, -1, 1);
            }
            #endregion

            #endregion
            //计时
            if (isTimeGame)
            {
                remaintime -= Time.deltaTime;
                txt_RemainTime.text = ((int)remaintime).ToString();
                // Clearing isTimeGame makes ShowOver fire once, and remaintime is refilled for the
                // next timed run.
                if (remaintime <= 0)
                {
                    isTimeGame = false;
                    remaintime = 60;

                    ShowOver();
                }
            }

            //计分
            if (carView.CurrentSpeed >= 60)
            {
                scoreTimer += Time.deltaTime;
                if (scoreTimer > 0.1f)
                {
                    Score += 1;
                    // Subtracting keeps the leftover time, but at most one point is awarded per
                    // frame.
                    scoreTimer -= 0.1f;
                }
            }

            //高速
            if (carView.CurrentSpeed >= 80)
            {
                txt_HightSpeed.transform.parent.gameObject.SetActive(true);
                hightTime += Time.deltaTime;
                txt_HightSpeed.text = hightTime.ToString("0.0");
            }
            else
            {
                // The streak closes only on the frame the panel turns off. Its length is kept if
                // it beats the best, and the streak is then reset.
                if (txt_HightSpeed.transform.parent.gameObject.activeSelf)
                {
                    txt_HightSpeed.transform.parent.gameObject.SetActive(false);
                    if (hightTime > maxHightTime)
                    {
                        maxHightTime = hightTime;
                    }
                    hightTime = 0;
                }
            }

            //计算路程
            distance = (carView.transform.position.z - startPos.z) / 1000;
            // Distance is the z travel since startPos divided by 1000, so driving backwards lowers
            // it.
            txt_Distance.text = distance.ToString("0.0");
        }

        //计算速度
        if (carView.CurrentSpeed >= 25)
        {
            // Shows the speed truncated, and shows 25 for any speed below 25.
            txt_CurrentSpeed.text = ((int)carView.CurrentSpeed).ToString();
        }
        else
        {
            txt_CurrentSpeed.text = 25 + string.Empty;
        }
    }

    private void FixedUpdate()
    {
        // Skips physics while carView is unassigned. Before start the car gets zero steer,
        // throttle and brake every step.
        if (carView)
        {
            if (start)
            {
                carView.Move(steer, accel, brake);
            }
            else
            {
                carView.Move(0, 0, 0);
            }
        }
    }

    void OnBtnCameraClick()
    {
        if (myClick != null) { myClick(ViewEvent.CameraChange); }
    }

    void OnUp(GameObject go)
    {
        switch (go.name)
        {
            case "img_Brake":
                brake = 0;
                img_Brake.color = new Color(1, 1, 1, 1);
                break;
            case "img_Accel":
                // Releasing keeps a throttle of 0.2 instead of zero.
                accel = 0.2f;
                img_Accel.color = new Color(1, 1, 1, 1);
                CamFollow.instance.accelerate = false;
                break;
            case "img_Nitrogen":
                // Nitrogen press and release only notify when some nitrogen is left. useNitrogen
                // itself is not changed here.
                if (MaxNitrogen > 0)
                {
                    CamFollow.instance.accelerate = false;
                    if (myClick != null) { myClick(ViewEvent.Accelerate, false); }
                }
                break;
            default:
                break;
        }
    }

    void OnDown(GameObject go)
    {
        switch (go.name)
        {
            case "img_Brake":
                img_Brake.color = new Color(1, 1, 1, 0.4f);
                brake = 1;
                // Braking also cancels the camera boost.
                CamFollow.instance.accelerate = false;
                break;
            case "img_Accel":
                img_Accel.color = new Color(1, 1, 1, 0.4f);
                accel = 1;
                CamFollow.instance.accelerate = true;
                break;
            case "img_Nitrogen":
                if (MaxNitrogen > 0)
                {
                    CamFollow.instance.accelerate = true;
                    if (myClick != null) { myClick(ViewEvent.Accelerate, true); }
                }
                break;
            default:
                break;
        }
    }

    void OnBtnStartClick()
    {
        StartCoroutine(StartClick());
    }

    void OnRestartClick()
    {
        // Restart, menu and close set timeScale back to 1, because pause sets it to 0.
        Time.timeScale = 1;
        if (myClick != null) { myClick(ViewEvent.GameRestart); }
    }

    void OnBtnMenuClick()
    {
        Time.timeScale = 1;
        if (myClick != null) { myClick(ViewEvent.ToMenu); }
    }

    void OnBtnCloseClick()
    {
        Time.timeScale = 1;
        img_Pause.SetActive(false);
        // Resumes by setting the game manager state to NORMAL; the pause panel is hidden directly.
        StartGame.instance.gameManager.GameState = GameState.NORMAL;
    }

    void OnBtnPauseClick()
    {
        // Calls the game manager first, then freezes time, notifies subscribers and fills the
        // pause panel.
        GameManagerA.GamePause();
        Time.timeScale = 0;
        if (myClick != null) { myClick(ViewEvent.ShowPause); }
        ShowPause();
    }

    void OnBtnSetSoundClick()
    {
        if (myClick != null) { myClick(ViewEvent.SetSound); }
    }

    void OnBtnWatchVideoClick()
    {
        stop = true;
        if (myClick != null) { myClick(ViewEvent.FreeLife); }
        img_AddLife.SetActive(false);
    }

    /// <summary>
    /// 显示暂停界面数值
    /// </summary>
    public void ShowPause()
    {
        img_Pause.SetActive(true);
        // Shows the longer of the running streak and the best one.
        txt_HightTimePause.text = Mathf.Max(hightTime, maxHightTime).ToString("0.0");
        txt_DistancePause.text = distance.ToString("0.0");
        txt_ScorePause.text = score.ToString();
        txt_YjwxPause.text = yjwxNum.ToString();
    }

    /// <summary>
    /// 显示游戏结束界面数值
    /// </summary>
    public void ShowOver()
    {
        img_Over.SetActive(true);
        txt_HightTimeOver.text = Mathf.Max(hightTime, maxHightTime).ToString("0.0");
        txt_DistanceOver.text = distance.ToString("0.0") + "  KM";
        txt_ScoreOver.text = score.ToString();
        txt_YjwxOver.text = yjwxNum.ToString();
        txt_CoinsOver.text = AllCoins.ToString();

        txt_scoreCoins.text = ScoreCoins.ToString();
        txt_distanceCoins.text = DistanceCoins.ToString();
        txt_hightTimeCoins.text = HightCoins.ToString();
        txt_yjwxCoins.text = YjwxCoins.ToString();

        if (myClick != null)
        {
            // The GameOver payload is built only when someone is subscribed.
            GameOverArgs args = new GameOverArgs()
            {
                score = score,
                distances = distance,
                coins = AllCoins,
            };
            myClick(ViewEvent.GameOver, args);
        }
    }

    public void ShowAddCoins()
    {
        // Each call adds one yjwx and replays the popup. MoveScore puts the popup back in place
        // afterwards.
        yjwxNum++;
        txt_AddCoins.gameObject.SetActive(true);
        StartCoroutine(MoveScore(ac, txt_AddCoins.rectTransform));
        txt_Yjwx.text = "X" + yjwxNum;
    }

    public void ShowWindow()
    {
        img_AddLife.SetActive(true);
        StartCoroutine(RotateImg(img_Timer));
    }

    IEnumerator RotateImg(Image img)
    {
        // The fill shrinks from 1 to 0 over 4 seconds. yield return 1f waits one frame.
        timer = 4;
        while (timer > 0)
        {
            timer -= Time.deltaTime;
            img_Timer.fillAmount = timer / 4;
            yield return 1f;
        }
        img_AddLife.gameObject.SetActive(false);
        // Game over follows only if the video button was not pressed during the window.
        if (!stop)
        {
            ShowOver();
        }
        stop = false;
    }

    IEnumerator StartClick()
    {
        btn_Start.GetComponent<Button>().interactable = false;
        float timer = 0;

        Vector2 oldPos = img.position;
        // Adding deltaTime*2 makes the slide to x = -Screen.width take about half a second. The
        // first yield comes before any movement.
        while (timer <= 1)
        {
            yield return 1f;
            timer += Time.deltaTime * 2;
            img.position = Vector2.Lerp(oldPos, new Vector2(-Screen.width, oldPos.y), timer);
        }
        // Each digit takes about a second, so the digits start one second apart.
        StartCoroutine(MoveTime(ac, img_3));
        yield return new WaitForSeconds(1);
        StartCoroutine(MoveTime(ac, img_2));
        yield return new WaitForSeconds(1);
        StartCoroutine(MoveTime(ac, img_1));
        yield return new WaitForSeconds(1);

        // Sets the car's drag just before control is enabled.
        carView.m_Rigidbody.drag = 0.1f;
        img_Accel.raycastTarget = true;
        img_Brake.raycastTarget = true;
        start = true;
        // Recorded here, so distance counts from the end of the countdown.
        startPos = carView.transform.position;
        btn_Start.gameObject.SetActive(false);
        if (myClick != null) { myClick(ViewEvent.GameStart); }
    }

    IEnumerator MoveTime(AnimationCurve ac, RectTransform rect)
    {
        float timer = 0;
        while (timer <= 1)
        {
            timer += Time.deltaTime;
            // A curve value of 0 puts the digit at the top edge and 1 at mid-screen. timer can
            // pass 1 on the last step.
            rect.position = new Vector3(rect.position.x, Screen.height - ac.Evaluate(timer) * Screen.height / 2);
            yield return 1f;
        }
        rect.gameObject.SetActive(false);
        // Plays the "dong" clip as each digit hides.
        SoundManager.Instance.PlayAudio("dong");
    }

    IEnumerator MoveScore(AnimationCurve ac, RectTransform rect)
    {
        Vector3 old = rect.position;
        float timer = 0;
        while (timer <= 1)
        {
            timer += Time.deltaTime;
            // A curve value of 0 puts the popup at the right edge and 1 at mid-screen.
            rect.position = new Vector3(Screen.width - ac.Evaluate(timer) * Screen.width / 2, rect.position.y);
            yield return 1f;
        }
        rect.gameObject.SetActive(false);
        // Restoring the old position lets the next popup start from the same place.
        rect.position = old;
    }
}
