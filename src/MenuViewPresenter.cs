/*
 * Drives the main menu: it registers itself in StartGame.instance.viewDic, subscribes to the
 * MenuView click event and routes each ViewEvent to a handler. The handlers read and change shared
 * state on StartGame.instance (car, player, map and settings managers). They then refresh the
 * MenuView's texts, sprites, fill bars and lock icons. A car model is instantiated from the prefab
 * "Car"+id the first time it is shown and is cached in the view's carObject dictionary, so later
 * switches only toggle active objects. Starting play stores the current car on the player and
 * loads the scene "Play"+map id.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuViewPresenter : MonoBehaviour 
{
	/// <summary>
	/// Key under which Awake registers this presenter in StartGame.instance.viewDic.
	/// </summary>
	public const string Vname = "MenuView";
	MenuView menuView;
	/// <summary>
	/// Runs before Start, so the view is cached and Execute subscribed before Start calls BGWindow
	/// or ShowOrHideMenuView.
	/// </summary>
	void Awake()
	{
        StartGame.instance.viewDic[Vname] = this;
        menuView = GetComponent<MenuView>();
		menuView.myClick += Execute;
	}
	void Start()
	{
		// On a first run only BGWindow(true) is called and the menu contents are not filled;
		// otherwise ShowOrHideMenuView(true) fills them and the car container is shown.
		if (StartGame.instance.setManager.set.isFirst == true) 
		{
			menuView.BGWindow(true);
		}
		else
		{
			menuView.BGWindow(false);
			ShowOrHideMenuView(true);
			menuView.carContainer.gameObject.SetActive(true);
		}
	}
	/// <summary>
	/// Casts the object argument per case: BuyMap and ShowType unbox an int and MenuActive a bool,
	/// so a different boxed type throws InvalidCastException. Racing, and events with no case, do
	/// nothing.
	/// </summary>
	void Execute(ViewEvent v,object o)
	{
		switch (v) 
		{
			case ViewEvent.BuyCar:BuyCar();
				break;
			case ViewEvent.ShowLastCar:ShowLastCar();
				break;
			case ViewEvent.ShowNextCar:ShowNextCar();
				break;
			case ViewEvent.BuyMap:
				int id=(int)o;
				BuyMap(id);
				break;
			case ViewEvent.Play:LoadScenePlay();
				break;
			case ViewEvent.MenuActive:
				bool isShow=(bool)o;
				ShowOrHideMenuView(isShow);
				break;
			case ViewEvent.Racing:
				break;
			case ViewEvent.ShowSceneAndType:UpdateShowSceneAndTypeInfo();
				break;
			case ViewEvent.FreeCoins:
                GetFreeCoins();
				break;
			case ViewEvent.SetSound:
                SetSound();
				break;
			case ViewEvent.FreeLife:
                GetFreeLife();
				break;
			case ViewEvent.ShowType:
				int type=(int)o;
				ShowType(type);
				break;
			case ViewEvent.SceneType:
				SceneArgs ar=o as SceneArgs;
				SceneType(ar);
				break;
            case ViewEvent.ExitGame:
                menuView.img_Exit.ShowExit();
                GameManagerA.ExitGame();
                break;
		}
	}
	//获取免费点数
	void GetFreeLife()
	{
        // Clears the shared isCoins flag before the same GetFreeCoint call that GetFreeCoins makes
        // with the flag set to true.
        StartGame.instance.isCoins = false;
        if (StartGame.instance.carManager.currentCar.life < StartGame.instance.carManager.currentCar.maxLife)
        {
            GameManagerA.GetFreeCoint();
            // Life is read again after GetFreeCoint, so the label shows MAX only if life has
            // reached maxLife; e.g. life 3 of 4 rising to 4 shows MAX, and staying at 3 shows
            // "Life +1".
            if (StartGame.instance.carManager.currentCar.life >= StartGame.instance.carManager.currentCar.maxLife)
            {
                menuView.txt_CurrentLife.text = "MAX";
            }
            else
            {
                menuView.txt_CurrentLife.text = "Life +1";
            }
        }
	}

	//声音开关
	void SetSound()
	{
        StartGame.instance.setManager.set.Mute = !StartGame.instance.setManager.set.Mute;
	}
	//获得免费金币
	void GetFreeCoins () 
	{
        StartGame.instance.isCoins = true;
        GameManagerA.GetFreeCoint();
	}

	//买车方法
	void BuyCar()
	{
        Car car = StartGame.instance.carManager.currentCar;
        //减少玩家现有金币
        bool isEnough = StartGame.instance.playerManager.GetCoins(car.price);

		if (isEnough) 
		{
			car.Locked = false;
			UpdateShowCarInfo (car);
            UpdateShowPlayerInfo(StartGame.instance.playerManager.player);
		}
	}

	//解锁地图
	void BuyMap(int i)
	{
        // The id from the view indexes mapLists directly, so it must be a valid list index.
        bool isEnough = StartGame.instance.playerManager.GetCoins(StartGame.instance.mapManager.mapLists[i].coins);
		if (isEnough) 
		{
            StartGame.instance.mapManager.mapLists[i].Locked = false;
            // A successful purchase also makes the bought map current before the scene and type
            // panel is redrawn.
            StartGame.instance.mapManager.currentMap = StartGame.instance.mapManager.mapLists[i];
            UpdateShowSceneAndTypeInfo();
		} 
		else 
		{
            Debug.Log("金币不足");
            
		}
	}

	//显示竞速按钮，并显示车辆环境
	public void ShowRacing()
	{
        Car car =StartGame.instance.carManager.currentCar;
        
        // An unlocked car switches to the racing panel, while a locked car shows the Text object
        // and keeps the car container visible.
        if (!car.Locked)
        {
            menuView.ShowRacing();
            menuView.currentUI=menuView.img_ToPlay;
            //生命小于最大值
            if (car.life < car.maxLife)
            {
                menuView.txt_CurrentLife.text = "Life +1";
                menuView.btn_ADS.interactable = true;
                menuView.btn_ADS.GetComponent<ImageScale>().enabled = true;
            }
            else
            {
                menuView.txt_CurrentLife.text = "MAX";
                menuView.btn_ADS.interactable = false;
                menuView.btn_ADS.GetComponent<ImageScale>().enabled = false;
            }
            menuView.carContainer.gameObject.SetActive(false);
        }
        else
        {
            menuView.Text.SetActive(true);
            menuView.carContainer.gameObject.SetActive(true);
        }
	}

	//显示上下个车
	void ShowLastCar()
	{
        // Both navigation handlers refresh the stats panel and then the 3D model for whichever car
        // the car manager returns.
        Car car = StartGame.instance.carManager.GetLastCar();
		UpdateShowCarInfo(car);
		UpdateShowCarGameObject(car.id);
	}
	void ShowNextCar()
	{
        Car car = StartGame.instance.carManager.GetNextCar();
		UpdateShowCarInfo(car);
		UpdateShowCarGameObject(car.id);
	}
	//更新显示车辆
	void UpdateShowCarInfo(Car car)
	{
		menuView.txt_CarMaxSpeed.text = car.maxSpeed.ToString ();      
		menuView.txt_CarName.text = car.name;        
		menuView.txt_CarPrice.text = car.price.ToString ();       
		menuView.txt_CarMaxFuel.text = car.maxFuel.ToString ();       
		menuView.txt_CarLife.text = car.maxLife.ToString ();
		// Sprite indices 0, 1 and 2 follow CarLevel A, B and S, so carLevelSprite needs at least
		// three entries.
		switch (car.carLevel)
		{
		case CarLevel.A:menuView.img_CarLevel.sprite=menuView.carLevelSprite[0];
			break;
		case CarLevel.B:menuView.img_CarLevel.sprite=menuView.carLevelSprite[1];
			break;
		case CarLevel.S:menuView.img_CarLevel.sprite=menuView.carLevelSprite[2];
			break;
		}
        

		// The lock icon and buy button appear only for a locked car, and the next button only for
		// an unlocked one.
		menuView.img_Locked.gameObject.SetActive(car.Locked);
		menuView.btn_BuyCar.gameObject.SetActive(car.Locked);
		menuView.btn_Next.gameObject.SetActive(!car.Locked);

        //更新显示车辆属性值
        menuView.currentCarMaxSpeed = car.maxSpeed;
        menuView.currentCarMaxFuel = car.maxFuel;
        menuView.currentCarLife = car.maxLife;
        menuView.currentCarMaxNitrogen = car.nitrogen;
        //更新进度条（x是最大值）
		menuView.img_MaxSpeed.fillAmount = car.maxSpeed / 200f;
		menuView.img_MaxFuel.fillAmount = car.maxFuel / 12.0f;
		menuView.img_CarLife.fillAmount = car.maxLife / 4.0f;
		menuView.img_MaxNitrogen.fillAmount = car.nitrogen / 10.0f;
	}

	//更新车辆所在的游戏画面
	public void UpdateShowCarGameObject(int id)
	{
		//先将加载的模型隐藏
		if (menuView.currentCar)
		{
			menuView.currentCar.SetActive(false);
		}
		//缓存的车辆模型的obj里面有他 就显示不用再加载
		if (menuView.carObject.ContainsKey(id)) 
		{
			menuView.currentCar = menuView.carObject [id];
			menuView.currentCar.SetActive(true);
		}
		else//缓存没有就加载
		{
			
			// Only a cache miss loads the prefab "Car"+id, e.g. Car3 for id 3. The instance takes
			// the container's position and rotation, is parented under it and gets unit local
			// scale.
			GameObject obj=ResManager.Instance.LoadPrefab("Car"+id)as GameObject;
			GameObject car=Instantiate(obj);
			car.transform.position=menuView.carContainer.position;
			car.transform.rotation=menuView.carContainer.rotation;
			car.transform.SetParent(menuView.carContainer);
			car.transform.localScale=Vector3.one;
			
			//将车辆模型加入到缓存当中
			menuView.currentCar=car;
			// Add is reached only when ContainsKey was false, so the same id is never added twice.
			menuView.carObject.Add(id, car);
		}
	}

	//更新玩家现有金币
    public void UpdateShowPlayerInfo(Player player)
	{
		// Every label in txt_PlayerCoins gets the same coin count, so all coin displays match.
		for (int i=0;i<menuView.txt_PlayerCoins.Length;i++)
		{
		    menuView.txt_PlayerCoins[i].text= player.coins.ToString();
		}
	}

	//显示和关闭主菜单
	void ShowOrHideMenuView(bool b)
	{
		// Only true does anything; passing false leaves the menu unchanged.
		if (b) 
		{
            Debug.Log(0);
            GameManagerA.GameStart();
			Car lastUsedCar;
            Player player = StartGame.instance.playerManager.player;
            if (StartGame.instance.playerManager.player.car != null) 
			{
                lastUsedCar = StartGame.instance.playerManager.player.car;
			}
            else//玩家没有上次使用的车辆，调用显示下一辆车，并将结果返回
			{
                lastUsedCar = StartGame.instance.carManager.GetNextCar();
			}
			// Coins, stats and model are refreshed in that order for the chosen car.
			UpdateShowPlayerInfo(player);
			UpdateShowCarInfo(lastUsedCar);
			UpdateShowCarGameObject(lastUsedCar.id);
		}
	}

	//更新游戏和类型界面显示的情况
	void UpdateShowSceneAndTypeInfo()
	{
		//更新地图锁显示
		for (int i=0;i<4;i++) 
		{
            // The loop covers exactly four maps, so mapLists, img_MapLocked and txt_MapCoins each
            // need at least four entries.
            menuView.img_MapLocked[i].gameObject.SetActive(StartGame.instance.mapManager.mapLists[i].Locked);
            Debug.Log(StartGame.instance.mapManager.mapLists[i].Locked);
            menuView.txt_MapCoins[i].text = StartGame.instance.mapManager.mapLists[i].coins.ToString();
		}

        // Only three score labels are filled: DXScore, SXScore and JSScore go to indices 0, 1 and
        // 2.
        menuView.txt_MapScore[0].text = StartGame.instance.playerManager.player.DXScore.ToString(); ;
        menuView.txt_MapScore[1].text = StartGame.instance.playerManager.player.SXScore.ToString(); ;
        menuView.txt_MapScore[2].text = StartGame.instance.playerManager.player.JSScore.ToString(); ;

        // The scene marker moves onto the button for current map id 0 to 3; any other id leaves it
        // where it was.
        switch (StartGame.instance.mapManager.currentMap.id)
		{
		case 0:
			menuView.img_SelectedScene.transform.position=menuView.btn_Scene0.transform.position;
			break;
		case 1:
			menuView.img_SelectedScene.transform.position=menuView.btn_Scene1.transform.position;
			break;
		case 2:
			menuView.img_SelectedScene.transform.position=menuView.btn_Scene2.transform.position;
			break;
		case 3:
			menuView.img_SelectedScene.transform.position=menuView.btn_Scene3.transform.position;
			break;
		}

        // The type marker moves onto the button for the current map's GameType, with One to No
        // mapping to Type0 to Type3.
        switch (StartGame.instance.mapManager.currentMap.type)
		{
		case GameType.One:
			menuView.img_SelectedType.transform.position=menuView.btn_Type0.transform.position;
			break;
		case GameType.Two:
			menuView.img_SelectedType.transform.position=menuView.btn_Type1.transform.position;
			break;
		case GameType.Time:
			menuView.img_SelectedType.transform.position=menuView.btn_Type2.transform.position;
			break;
		case GameType.No:
			menuView.img_SelectedType.transform.position=menuView.btn_Type3.transform.position;
			break;
		}
	}

	void ShowType(int s)
	{
        // The view's value is used as a direct mapLists index to pick the current map, then the
        // panel is redrawn.
        StartGame.instance.mapManager.currentMap = StartGame.instance.mapManager.mapLists[s];
		UpdateShowSceneAndTypeInfo();
	}
	void SceneType(SceneArgs e)
	{
        // SetMap picks the map from the scene and type in the args before LoadScenePlay reads
        // currentMap.id for the scene name.
        StartGame.instance.mapManager.SetMap(e.scene, e.type);
        Debug.Log(e.scene);
		LoadScenePlay ();
	}

    public void LoadScenePlay()
    {
        menuView.img_Load.SetActive(true);
        Car car = StartGame.instance.carManager.currentCar;
        // The selected car is saved on the player here; ShowOrHideMenuView later reads it back as
        // the last used car.
        StartGame.instance.playerManager.player.car = car;
        GameManagerA.LoadGame();
        // The scene name is "Play" plus the current map id, e.g. "Play2" for map 2, so that scene
        // must be in the build.
        SceneManager.LoadScene("Play" + StartGame.instance.mapManager.currentMap.id);
    }
}
