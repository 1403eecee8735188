/*
 * Holds the menu screen's UI references and turns each button click into a ViewEvent raised
 * through myClick, for the MenuViewPresenter that Awake adds after every button is wired. It also
 * handles purely visual steps itself. These are the back-button navigation tracked in currentUI,
 * the hint and background panels, and the BGM icon read from the stored "Mute" flag. Coroutines
 * animate the stat bars and scale windows in.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class MenuView : MonoBehaviour
{
    public Text txt_CarName;//背景图片车属性
    public Text txt_CarPrice;
    public Text txt_CarMaxSpeed;
    public Text txt_CarMaxFuel;
    public Text txt_CarLife;
    public Text[] txt_PlayerCoins;//金币
    public Text txt_CurrentLife;
    public Text[] txt_MapCoins;//解锁地图需要的金币数
    public Text[] txt_MapScore;//地图排行榜上的分数数值
    public Image[] img_MapLocked;//遮蔽图片
    public Image img_MaxSpeed;//界面汽车属性图
    public Image img_MaxFuel;//界面汽车属性图
    public Image img_CarLife;//界面汽车属性图
    public Image img_MaxNitrogen;//界面汽车属性图
    public Image img_CarLevel;//弹出框小汽车等级强度
    public Image img_Locked;//遮蔽图片
    public Image img_SelectedScene;
    public Image img_SelectedType;
    public GameObject img_ToPlay;//模式窗体
    public GameObject img_BG;//背景
    public GameObject img_HintWindow;//提示窗体
    public GameObject img_Load;//加载窗体

    public GameObject img_SelectScene;//地图
    public GameObject img_SecletType;//模式弹出框
    public GameObject Text;
    public Button[] btn_Back;//模式弹出框
    public Button btn_MoreGame;
    public Button btn_NextCar;
    public Button btn_LastCar;
    public Button btn_BuyCar;
    public Button btn_Next;//地图到模式
    public Button btn_Next1;//模式到地图
    public Button btn_Next2;//模式到地图
    public Button btn_ToMenu;//回到主菜单
    public Button btn_BGM;//设置
    public Button btn_Racing;//开始游戏
    public Button btn_Cancel;//取消
    public Button btn_FreeCoins;//免费金币
    public Button btn_ADS;//播放广告送生命值
    public Button[] btn_FREES;
    public Button btn_Exit;//退出游戏
    public Button btn_Scene0;//场景选择
    public Button btn_Scene1;
    public Button btn_Scene2;
    public Button btn_Scene3;
    public Button btn_BuyMap0;//购买地图
    public Button btn_BuyMap1;//购买地图
    public Button btn_BuyMap2;//购买地图
    public Button btn_BuyMap3;//购买地图

    public Button btn_Type0;//模式设置
    public Button btn_Type1;//模式设置
    public Button btn_Type2;//模式设置
    public Button btn_Type3;//模式设置

    public Transform carContainer;
    public Sprite[] carLevelSprite;
    public Sprite[] muteUI;
    //卡片内容
    [HideInInspector]
    public GameObject currentCar;
    /// <summary>
    /// The displayed car's stats. The car-switch handlers read these before and after raising their
    /// event, so values written by a subscriber during the event become the bar animation's target.
    /// </summary>
    [HideInInspector]
    public float currentCarMaxSpeed;
    [HideInInspector]
    public float currentCarMaxNitrogen;
    [HideInInspector]
    public float currentCarMaxFuel;
    [HideInInspector]
    public float currentCarLife;
    /// <summary>
    /// scene keeps the index (0 to 3) of the last map button pressed, and type keeps the last mode
    /// chosen. SelectSceneAndType sends both together.
    /// </summary>
    private int scene;//scene是选关地图的 ，type是模式的
    private GameType type;
    [HideInInspector]
    public GameObject currentUI;//记录当前窗体
    public MoreGame img_Exit;//退出窗体
    public Dictionary<int, GameObject> carObject = new Dictionary<int, GameObject>();

    /// <summary>
    /// The object argument defaults to null, so events with no payload are raised with just the
    /// ViewEvent.
    /// </summary>
    public delegate void ViewDelegate(ViewEvent v,object o=null);
    public event ViewDelegate myClick;
    private void Awake()
    {
        currentUI = img_BG;
        for (int i = 0; i < btn_Back.Length; i++)
        {
            btn_Back[i].onClick.AddListener(OnBtnBackClick);
        }
        btn_MoreGame.onClick.AddListener(OnBtnMoreClick);
        btn_NextCar.onClick.AddListener(OnBtnNextCarClick);
        btn_LastCar.onClick.AddListener(OnBtnLastCarClick);
        btn_Next.onClick.AddListener(OnBtnNextClick);
        btn_Next1.onClick.AddListener(OnBtnNext1Click);
        btn_Next2.onClick.AddListener(OnBtnNext2Click);
        btn_ToMenu.onClick.AddListener(OnBtnToMenuClick);
        btn_BGM.onClick.AddListener(OnBtnBGMClick);
        btn_Racing.onClick.AddListener(OnBtnRacingClick);
        btn_Cancel.onClick.AddListener(OnBtnCancelClick);
        btn_FreeCoins.onClick.AddListener(OnBtnFreeCoinsClick);
        btn_BuyCar.onClick.AddListener(OnBtnBuyCarClick);
        btn_ADS.onClick.AddListener(OnBtnADSClick);
        // Only the first three btn_FREES entries are wired, so the array must hold at least three
        // buttons.
        for (int i = 0; i < 3; i++)
        {
            btn_FREES[i].onClick.AddListener(OnBtnFreeCoinsClick);
        }
        btn_Exit.onClick.AddListener(OnBtnExitClick);
        btn_Scene0.onClick.AddListener(OnBtnScene0Click);
        btn_Scene1.onClick.AddListener(OnBtnScene1Click);
        btn_Scene2.onClick.AddListener(OnBtnScene2Click);
        btn_Scene3.onClick.AddListener(OnBtnScene3Click);
        btn_BuyMap0.onClick.AddListener(OnBtnBuyMap0Click);
        btn_BuyMap1.onClick.AddListener(OnBtnBuyMap1Click);
        btn_BuyMap2.onClick.AddListener(OnBtnBuyMap2Click);
        btn_BuyMap3.onClick.AddListener(OnBtnBuyMap3Click);
        btn_Type0.onClick.AddListener(OnBtnType0Click);
        btn_Type1.onClick.AddListener(OnBtnType1Click);
        btn_Type2.onClick.AddListener(OnBtnType2Click);
        btn_Type3.onClick.AddListener(OnBtnType3Click);
        // AddComponent on an active object runs the new component's Awake immediately, which here
        // happens after all the listeners above are in place.
        gameObject.AddComponent<MenuViewPresenter>();
    }
    private void Start()
    {
        //根据开关判断是否关闭声音背景设置
        btn_BGM.GetComponent<Image>().sprite = PreviewLabs.PlayerPrefs.GetBool("Mute") ? muteUI[0] : muteUI[1];
        SoundManager.Instance.PlayBGM("BGM1");
    }
    /// <summary>
    /// 退出游戏
    /// </summary>
    private void OnBtnExitClick()
    {
        SoundManager.Instance.PlayAudio("btn_Click");
        // Each handler checks myClick for null first. With no subscriber the event is skipped, but
        // the view-side action after it still runs.
        if (myClick != null)
        {
            myClick(ViewEvent.ExitGame);
        }
        img_Exit.ShowExit();
    }
    /// <summary>
    /// 更多游戏
    /// </summary>
    private void OnBtnMoreClick()
    {
        SoundManager.Instance.PlayAudio("btn_Click");
        img_Exit.ShowMore();
    }
    /// <summary>
    /// 播放广告
    /// </summary>
    private void OnBtnADSClick()
    {
        SoundManager.Instance.PlayAudio("btn_Click");
        Debug.Log("弹广告,加life ,更新视图");
        if (myClick != null)
        {
            myClick(ViewEvent.FreeLife);
        }
        // Stops the ImageScale animation on the ad button once the free-life event has been
        // raised.
        btn_ADS.GetComponent<ImageScale>().enabled = false;//让广告图片不能动
    }
    /// <summary>
    /// 免费金币
    /// </summary>
    private void OnBtnFreeCoinsClick()
    {
        SoundManager.Instance.PlayAudio("btn_Click");
        carContainer.gameObject.SetActive(true);
        if (myClick != null)
        {
            myClick(ViewEvent.FreeCoins);
        }
        HintWindow(false);
    }
    /// <summary>
    /// 购买汽车 调用金币足够购买车
    /// </summary>
    private void OnBtnBuyCarClick()
    {
        SoundManager.Instance.PlayAudio("btn_Click");
        if (myClick != null)
        {
            myClick(ViewEvent.BuyCar);
        }
    }
    /// <summary>
    /// 放弃购买车
    /// </summary>
    private void OnBtnCancelClick()
    {
        SoundManager.Instance.PlayAudio("btn_Click");
        carContainer.gameObject.SetActive(true);
        HintWindow(false);

    }
    /// <summary>
    /// 开始比赛
    /// </summary>
    private void OnBtnRacingClick()
    {
        SoundManager.Instance.PlayAudio("btn_Click");
        if (myClick != null)
        {
            myClick(ViewEvent.Racing);
        }
        // The loading panel appears right after Racing is raised, whatever the handlers did.
        img_Load.SetActive(true);
    }
    /// <summary>
    /// 回到上个界面
    /// </summary>
    private void OnBtnBackClick()
    {
        SoundManager.Instance.PlayAudio("btn_Click");
        // If nothing is tracked, the background is restored. The mode popup and the map list close
        // and clear currentUI, while the background simply stays shown. The type popup steps back
        // to the map list. Any other panel is hidden while currentUI keeps it, and the BGM icon is
        // refreshed from the stored flag.
        if (currentUI == null)
        {
            currentUI = img_BG;
            currentUI.SetActive(true);
        }
        else if (currentUI == img_ToPlay)
        {
            currentUI.SetActive(false);
            currentUI = null;
        }
        else if (currentUI == img_BG)
        {
            currentUI.SetActive(true);
        }
        else if (currentUI == img_SelectScene)
        {
            currentUI.SetActive(false);
            currentUI = null;
        }
        else if (currentUI == img_SecletType)
        {
            currentUI.SetActive(false);
            currentUI = img_SelectScene;
            currentUI.SetActive(true);
        }
        else
        {
            currentUI.SetActive(false);
            btn_BGM.GetComponent<Image>().sprite = PreviewLabs.PlayerPrefs.GetBool("Mute") ? muteUI[0] : muteUI[1];
        }

    }
    /// <summary>
    /// 设置声音开关
    /// </summary>
    private void OnBtnBGMClick()
    {
        SoundManager.Instance.PlayAudio("btn_Click");
        if (myClick != null)
        {
            myClick(ViewEvent.SetSound);
        }
        // The icon is read again after SetSound is raised, so it reflects whatever the handler
        // stored under "Mute".
        btn_BGM.GetComponent<Image>().sprite = PreviewLabs.PlayerPrefs.GetBool("Mute") ? muteUI[0] : muteUI[1];
    }
    /// <summary>
    /// 回到主菜单
    /// </summary>
    private void OnBtnToMenuClick()
    {
        SoundManager.Instance.PlayAudio("btn_Click");
        if (myClick != null)
        {
            myClick(ViewEvent.MenuActive, true);
        }
        carContainer.gameObject.SetActive(true);
        // currentUI must be non-null here, because it is deactivated before being cleared.
        currentUI.SetActive(false);
        currentUI = null;

    }
    /// <summary>
    /// 地图选择
    /// </summary>
    private void OnBtnNextClick()
    {
        SoundManager.Instance.PlayAudio("btn_Click");
        if (myClick != null)
        {
            myClick(ViewEvent.ShowSceneAndType);
        }
        img_SelectScene.SetActive(true);
        currentUI = img_SelectScene;
    }
    /// <summary>
    /// 模式选择
    /// </summary>
    private void OnBtnNext1Click()
    {
        SoundManager.Instance.PlayAudio("btn_Click");
        if (myClick != null)
        {
            myClick(ViewEvent.ShowSceneAndType);
        }
        img_SelectScene.SetActive(false);
        img_SecletType.SetActive(true);
        currentUI = img_SecletType;
    }
    /// <summary>
    /// 选择地图 ，调用模式 老的
    /// </summary>
    public void OnBtnNext2Click()
    {
        SoundManager.Instance.PlayAudio("btn_Click");
        if (myClick != null)
        {
            myClick(ViewEvent.Play);
        }
        img_SelectScene.SetActive(false);
        img_SecletType.SetActive(true);
        currentUI = img_SecletType;
    }
    /// <summary>
    /// 上一辆车
    /// </summary>
    private void OnBtnLastCarClick()
    {
        SoundManager.Instance.PlayAudio("btn_Click");

        // Stats are read before ShowLastCar is raised and again afterwards, so the bars animate
        // from the old car's values to whatever the handler set.
        float maxLastSpeed = currentCarMaxSpeed;
        float maxLastFuel = currentCarMaxFuel;
        float lastLife = currentCarLife;
        float maxLastNitrogen = currentCarMaxNitrogen;
        if (myClick != null)
        {
            myClick(ViewEvent.ShowLastCar);
        }
        float maxSpeed = currentCarMaxSpeed;
        float maxFuel = currentCarMaxFuel;
        float currentLife = currentCarLife;
        float maxNitrogen = currentCarMaxNitrogen;
        // Each factor is the value that fills its bar completely. For example, speed 160 with
        // factor 200 gives a fillAmount of 0.8.
        StartCoroutine(ChanageFillAmount(img_MaxSpeed, maxLastSpeed, maxSpeed, 200));
        StartCoroutine(ChanageFillAmount(img_MaxFuel, maxLastFuel, maxFuel, 12));
        StartCoroutine(ChanageFillAmount(img_CarLife, lastLife, currentLife, 4));
        StartCoroutine(ChanageFillAmount(img_MaxNitrogen, maxLastNitrogen, maxNitrogen, 10));

    }
    /// <summary>
    /// 下一辆车
    /// </summary>
    private void OnBtnNextCarClick()
    {
        SoundManager.Instance.PlayAudio("btn_Click");
        float maxLastSpeed = currentCarMaxSpeed;
        float maxLastFuel = currentCarMaxFuel;
        float lastLife = currentCarLife;
        float maxLastNitrogen = currentCarMaxNitrogen;
        if (myClick != null)
        {
            myClick(ViewEvent.ShowNextCar);
        }
        float maxSpeed = currentCarMaxSpeed;
        float maxFuel = currentCarMaxFuel;
        float currentLife = currentCarLife;
        float maxNitrogen = currentCarMaxNitrogen;
        // Same old-to-new bar animation as OnBtnLastCarClick, here after ShowNextCar is raised.
        StartCoroutine(ChanageFillAmount(img_MaxSpeed, maxLastSpeed, maxSpeed, 200));
        StartCoroutine(ChanageFillAmount(img_MaxFuel, maxLastFuel, maxFuel, 12));
        StartCoroutine(ChanageFillAmount(img_CarLife, lastLife, currentLife, 4));
        StartCoroutine(ChanageFillAmount(img_MaxNitrogen, maxLastNitrogen, maxNitrogen, 10));
    }
    /// <summary>
    /// 弹出提示窗体
    /// </summary>
    /// <param name="active"></param>
    public void HintWindow(bool active)
    {
        if (active)
        {
            img_HintWindow.SetActive(true);
        }
        else
        {
            img_HintWindow.SetActive(false);
        }
    }
    /// <summary>
    /// 开关背景UI
    /// </summary>
    /// <param name="active"></param>
    public void BGWindow(bool active)
    {
        if (active)
        {
            img_BG.SetActive(true);
        }
        else
        {

            img_BG.SetActive(false);
        }
    }
    /// <summary>
    /// 弹出模式选择菜单
    /// </summary>
    public void ShowRacing()
    {
        SoundManager.Instance.PlayAudio("btn_Click");
        // Marking this as the top panel lets the Back button close it. WindowScale grows it from
        // zero.
        currentUI = img_ToPlay;
        StartCoroutine(WindowScale(img_ToPlay, Vector3.one));
    }

    #region 地图选择
    /// <summary>
    /// 县郊
    /// </summary>
    private void OnBtnScene3Click()
    {
        scene = 3;
        ShowSelectLevelType();
    }
    /// <summary>
    /// 古代
    /// </summary>
    private void OnBtnScene2Click()
    {
        scene = 2;
        ShowSelectLevelType();
    }
    /// <summary>
    /// 野外
    /// </summary>
    private void OnBtnScene1Click()
    {
        scene = 1;
        ShowSelectLevelType();

    }
    /// <summary>
    /// 城市
    /// </summary>
    private void OnBtnScene0Click()
    {
        scene = 0;
        ShowSelectLevelType();
    }
    /// <summary>
    /// Raises ShowType with the chosen map index, then swaps the map list for the type popup.
    /// </summary>
    private void ShowSelectLevelType()
    {
        if (myClick != null)
        {
            myClick(ViewEvent.ShowType, scene);
        }
        img_SelectScene.SetActive(false);
        img_SecletType.SetActive(true);
        currentUI = img_SecletType;
    }
    #endregion
    #region 游戏模式选择
    /// <summary>
    /// 经典模式
    /// </summary>
    private void OnBtnType3Click()
    {
        type = GameType.No;
        SelectSceneAndType();

    }
    /// <summary>
    /// 计时模式
    /// </summary>
    private void OnBtnType2Click()
    {
        type = GameType.Time;
        SelectSceneAndType();

    }
    /// <summary>
    /// 双向模式
    /// </summary>
    private void OnBtnType1Click()
    {
        type = GameType.Two;
        SelectSceneAndType();

    }
    /// <summary>
    /// 单向模式
    /// </summary>
    private void OnBtnType0Click()
    {

        type = GameType.One;
        SelectSceneAndType();

    }
    /// <summary>
    /// 模式选择场景选择判断
    /// </summary>
    public void SelectSceneAndType()
    {
        // Packs the remembered map index with the chosen mode. scene keeps its value from the last
        // map button, or 0 if none was pressed.
        SceneArgs s = new SceneArgs { scene = scene, type = type };
        if (myClick != null)
        {
            myClick(ViewEvent.SceneType,s);
        }
    }
    #endregion
    /// <summary>
    /// 购买地图
    /// </summary>
    private void OnBtnBuyMap0Click()
    {
        // Each BuyMap handler sends its own map index, 0 to 3, as the payload.
        if (myClick != null)
        {
            myClick(ViewEvent.BuyMap, 0);
        }

    }
    private void OnBtnBuyMap1Click()
    {
        if (myClick != null)
        {
            myClick(ViewEvent.BuyMap, 1);
        }

    }
    private void OnBtnBuyMap2Click()
    {
        if (myClick != null)
        {
            myClick(ViewEvent.BuyMap, 2);
        }

    }
    private void OnBtnBuyMap3Click()
    {
        if (myClick != null)
        {
            myClick(ViewEvent.BuyMap, 3);
        }

    }
    private void OnDestroy()
    {
        // Subtracting the whole invocation list from itself leaves null, so the loop ends after
        // one pass with every subscriber removed.
        while (myClick != null)
        {
            myClick -= myClick;
        }
    }
    /// <summary>
    /// 设置属性图片，flling
    /// </summary>
    /// <param name="img"></param>
    /// <param name="from"></param>
    /// <param name="to"></param>
    /// <param name="factor"></param>
    /// <returns></returns>
    IEnumerator ChanageFillAmount(Image img, float from, float to, float factor)
    {
        // Moves from by one hundredth of factor each frame and sets fillAmount to from/factor, so
        // a full bar takes about 100 frames. For example, factor 12 going from 6 to 9 steps by
        // 0.12 for about 25 frames and ends at 0.75. Equal values leave the bar untouched.
        if (from > to)
        {
            while (true)
            {
                from -= factor * .01f;
                img.fillAmount = from / factor;
                // A yield value that is not a special instruction makes Unity resume the coroutine
                // on the next frame.
                yield return 1f;
                if (from <= to)
                {
                    // Snaps the bar exactly onto the target once a step has reached or passed it.
                    img.fillAmount = to / factor;
                    break;
                }
            }
        }
        if (from < to)
        {
            while (true)
            {
                from += factor * .01f;
                img.fillAmount = from / factor;
                yield return 1f;
                if (from >= to)
                {
                    img.fillAmount = to / factor;
                    break;
                }
            }
        }


    }
    /// <summary>
    /// 播放窗口动画
    /// </summary>
    /// <param name="go"></param>
    /// <param name="to"></param>
    /// <returns></returns>
    public IEnumerator WindowScale(GameObject go, Vector3 to)
    {
        // timer grows by five times the frame time, so the scale-up lasts about 0.2 seconds. Lerp
        // clamps t, so the last step lands on to even when timer passes 1.
        float timer = 0;
        while (timer <= 1)
        {
            yield return 1;
            timer += Time.deltaTime * 5;
            // Scale is set before the object is activated, so its first visible frame is already
            // at the small lerped size rather than at its previous scale.
            go.transform.localScale = Vector3.Lerp(Vector3.zero, to, timer);
            if (!go.activeSelf)
                go.SetActive(true);
        }
    }

}
