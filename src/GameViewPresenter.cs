/*
 * Runs the race screen. Start loads the player's car and points the spawner, the audio list and
 * the camera at it, then shows either the remaining-time panel or the distance panel depending on
 * the map's GameType. Execute turns view events into scene loads, sound and camera toggles, a free
 * life, and end-of-race scoring. CarViewPresenter calls ShowWindow, ShowOver and Restart after a
 * collision. colliderGo carries the hit object from ShowWindow to GetFreeLife so it can be
 * returned to the pool.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameViewPresenter : MonoBehaviour
{

    public const string Vname = "GameView";
    public GameView gameView;
    public SpawnParent spawnParent;
    /// <summary>
    /// Object the car last hit, stored by ShowWindow or Restart and handed back to PoolManager.
    /// </summary>
    private GameObject colliderGo;
    private void Awake()
    {

        StartGame.instance.viewDic[GameViewPresenter.Vname]=this;//增加仓库
        gameView =GetComponent< GameView >();
        gameView.myClick += Execute;
    }
    private void Start()
    {
        StartGame.instance.setManager.set.isFirst = false;
        // LoadCars returns the spawned car, which the following lines wire into spawnParent, the
        // audio list and the camera target.
        GameObject go = StartGame.instance.gameManager.LoadCars();
        gameView.txt_Life.text= StartGame.instance.playerManager.player.car.life.ToString();
        spawnParent = FindObjectOfType<SpawnParent>();
        spawnParent.play = go;
        StartGame.instance.setManager.audioList.Add(go.GetComponent<AudioSource>());
        gameView.MaxNitrogen = StartGame.instance.carManager.currentCar.nitrogen;
        CameraContiner.Instance.car = go.transform;//赋值，给摄像机找一个目标
        if (StartGame.instance.mapManager.currentMap.type == GameType.Time)
        {
            // The panel toggled is the text's grandparent, so the whole time or distance box is
            // shown or hidden.
            gameView.txt_RemainTime.transform.parent.parent.gameObject.SetActive(true);//显式剩余时间
            gameView.txt_Distance.transform.parent.parent.gameObject.SetActive(false);
            gameView.isTimeGame = true;
        }
        else
        {
            gameView.txt_Distance.transform.parent.parent.gameObject.SetActive(true);
            gameView.txt_RemainTime.transform.parent.parent.gameObject.SetActive(false);
            gameView.isTimeGame = false;
        }
        SoundManager.Instance.PlayBGM("BGM2");
    }
    private void Execute(ViewEvent v,object o)
    {
        switch (v)
        {
            case ViewEvent.GameStart:
                GameStart();
                break;
            case ViewEvent.GameRestart:
                // Reloads the current map's scene by name, built from "Play" plus the map id, so
                // map 2 loads "Play2".
                SceneManager.LoadScene("Play" + StartGame.instance.mapManager.currentMap.id);
                break;
            case ViewEvent.ToMenu:
                GameManagerA.GameStart();
                SceneManager.LoadScene(1);
                break;
            case ViewEvent.SetSound:
                 SetSound();
                break;
            case ViewEvent.CameraChange:
                CameraChange();
                break;
            case ViewEvent.ShowPause:
                UpdateShowPause();
                break;
            case ViewEvent.FreeLife:
                GetFreeLife();
                break;
            case ViewEvent.GameOver://调用gameover
                GameOverArgs g = o as GameOverArgs;
                GameOver(g);
                break;
        }
    }
    private void GameOver(GameOverArgs e)//结算
    {
        GameManagerA.GameOver();
        StartGame.instance.playerManager.AddCoins(e.coins);//加上结算金币
        // Only the current mode's best score is replaced, and only when the new score beats it.
        // GameType.No has no case here, so it stores no best score, although its coins are still
        // added above.
        switch (StartGame.instance.mapManager.currentMap.type)
        {
            case GameType.One:
                if(e.score>StartGame.instance.playerManager.player.DXScore)//计算道路最高分
                {
                    StartGame.instance.playerManager.player.DXScore = e.score;
                }
                break;
            case GameType.Two:
                if (e.score > StartGame.instance.playerManager.player.SXScore)//计算道路最高分
                {
                    StartGame.instance.playerManager.player.SXScore = e.score;
                }
                break;
            case GameType.Time:
                if (e.score > StartGame.instance.playerManager.player.JSScore)//计算道路最高分
                {
                    StartGame.instance.playerManager.player.JSScore = e.score;
                }
                break;

        }
        gameView.start = false;
       
      
    }
    private void GameStart()
    {
        StartGame.instance.gameManager.start = true;
        StartGame.instance.gameManager.GameState = GameState.NORMAL;
        gameView.start = true;
        spawnParent.SpawnCar();//开始游戏，生产car
    }
    private void CameraChange()
    {
        // CamFollow is disabled while its target changes and Move is called after re-enabling it.
        // The target alternates between the view's camera container and the car's camera
        // transform.
        CamFollow.instance.enabled = false;
        if (CamFollow.instance.target != gameView.cameraContiner)
        {
            CamFollow.instance.target = gameView.cameraContiner;
        }
        else
        {
            CarViewPresenter carViewPresenter = StartGame.instance.viewDic[CarViewPresenter.Vname] as CarViewPresenter;
            CamFollow.instance.target = carViewPresenter.carView.CameraTransform;
        }
        CamFollow.instance.enabled = true;
        CamFollow.instance.Move();
    }
    private void SetSound()//设置声音开关
    {
        StartGame.instance.setManager.set.Mute= !StartGame.instance.setManager.set.Mute;
        StartGame.instance.setManager.SetMute(StartGame.instance.setManager.set.Mute);
        UpdateShowPause();
    }
    private void UpdateShowPause()//更新声音
    {
        // With Mute set, the label reads "ON" and the no-music icon is shown. The two images are
        // always toggled opposite each other.
        if (StartGame.instance.setManager.set.Mute)
        {
            gameView.txt_Sound.text = "ON";
            gameView.img_NoMusic.gameObject.SetActive(true);
            gameView.img_Music.gameObject.SetActive(false);
        }
        else
        {
            gameView.txt_Sound.text = "OFF";
            gameView.img_Music.gameObject.SetActive(true);
            gameView.img_NoMusic.gameObject.SetActive(false);
        }


    }
    public void ShowWindow(GameObject go)//游戏继续窗体
    {
        colliderGo = go;
        this.gameView.ShowWindow();
    }
    public void ShowOver()
    {
        gameView.ShowOver();
    }
    public void GetFreeLife()//获得免费生命
    {
        // A free life blocks coins, returns the hit object to the pool, resumes the pooled
        // objects, resets life to 0, and unfreezes the car's rigidbody.
        StartGame.instance.isCoins = false;//禁止获得金币
        GameManagerA.GetFreeCoint();
        PoolManager.Instance.HideObject(colliderGo, true);//将碰撞到的Go放置回去
        PoolManager.Instance.EveryOneEnabled(true);//让所有汽车运作
        StartGame.instance.playerManager.player.car.life = 0;
        StartGame.instance.viewDic[CarViewPresenter.Vname].gameObject.GetComponent<Rigidbody>().isKinematic = false;
        gameView.txt_Life.text = StartGame.instance.playerManager.player.car.life.ToString();
        // Counting down stays in range even if HideObject removes each entry from carAIactive as
        // it goes.
        for (int i = PoolManager.Instance.carAIactive.Count - 1; i >= 0; i--)
        {
            PoolManager.Instance.HideObject(PoolManager.Instance.carAIactive[i],true);
        }
    }
    public void Restart(GameObject go)//失去生命
    {
        colliderGo = go;
        PoolManager.Instance.EveryOneEnabled(true);
        PoolManager.Instance.HideObject(colliderGo, true);//将碰撞到的Go放置回去
        // For example, life 2 becomes 1 and the label shows "1". Any result at or below 0 is
        // displayed as "0".
        StartGame.instance.playerManager.player.car.life--;
        StartGame.instance.viewDic[CarViewPresenter.Vname].gameObject.GetComponent<Rigidbody>().isKinematic = false;
        gameView.txt_Life.text = StartGame.instance.playerManager.player.car.life.ToString();
        if (StartGame.instance.playerManager.player.car.life <= 0)
        {
            gameView.txt_Life.text = 0 + string.Empty;
        }


    }

}
