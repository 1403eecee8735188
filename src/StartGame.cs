/*
 * Bootstrap behaviour that creates the shared managers once, keeps them alive across scenes
 * through a static instance, then loads scene 1.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class StartGame : MonoBehaviour
{
    public static StartGame instance;
    [HideInInspector]
    public CarManager carManager;
    [HideInInspector]
    public PlayerManager playerManager;
    [HideInInspector]
    public SetManager setManager;
    [HideInInspector]
    public GameManager gameManager;
    [HideInInspector]
    public MapManager mapManager;

    public Dictionary<string, MonoBehaviour> viewDic = new Dictionary<string, MonoBehaviour>();

    public GameInterfaceSon gameInterfaceSon = new GameInterfaceSon();

    public bool isCoins = true;

    void Awake()
    {
        // A later copy does nothing in Awake, so managers are created only once.
        if (instance == null)
        {
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
            instance = this;
            carManager = new CarManager();
            playerManager = new PlayerManager();
            setManager = new SetManager();
            gameManager = new GameManager();
            mapManager = new MapManager();

            // Keeps this object, and the managers it holds, when scenes change.
            DontDestroyOnLoad(gameObject);

            GameManagerA.SetPackage("com.turbo.racing.wl");

            gameInterfaceSon.SetInterface(gameInterfaceSon);
            // Scene 1 loads only after all managers exist, so its scripts can use them.
            SceneManager.LoadScene(1);
        }
    }
}
