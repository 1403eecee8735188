/*
 * Ties the car's view to the race rules. Awake registers the object in StartGame.instance.viewDic
 * under Vname, and Start also subscribes Execute to the game view's events. A collision decides
 * from the player's remaining life whether to show the continue window, end the game or restart
 * through GameViewPresenter. Accelerate events toggle nitrogen, engine audio and a torque boost.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CarViewPresenter : MonoBehaviour
{
    public CarView carView;
    public const string Vname = "CarView";
    private GameViewPresenter gvp; 
    private void Awake()
    {
        //控制类的保存
        StartGame.instance.viewDic[CarViewPresenter.Vname]= this;
        carView = GetComponent<CarView>();
        carView.myClick += Execute;
        // Outside the menu, the car's top speed is taken from the player's current car data.
        if (SceneManager.GetActiveScene().name != "Menu")
        {
            carView.MaxSpeed = StartGame.instance.playerManager.player.car.maxSpeed;
        }

    }
    private void Start()
    {
        // Unity runs Awake on every scene object before any Start, so the game view presenter is
        // already in viewDic at this point. In the Menu scene gvp stays null, so Accelerate only
        // works in other scenes.
        if (SceneManager.GetActiveScene().name != "Menu")
        {
            gvp = StartGame.instance.viewDic[GameViewPresenter.Vname] as GameViewPresenter;//记录gamevp
            gvp.gameView.myClick += Execute;
        }

    }
    private void Execute(ViewEvent v, object o)
    {
        switch (v)
        {
            case ViewEvent.Collider:
                // Collisions are ignored in GameType.No. Otherwise the car is silenced and frozen
                // and pooled objects are disabled, then life decides: 0 pauses with the continue
                // window, below 0 ends the game, and above 0 restarts with one life fewer.
                if (StartGame.instance.mapManager.currentMap.type != GameType.No)//碰到箱子
                {
                    carView.carAudio.source.volume = 0;
                    carView.m_Rigidbody.isKinematic = true;
                    PoolManager.Instance.EveryOneEnabled(false);
                    if (StartGame.instance.playerManager.player.car.life == 0)
                    {
                        GameViewPresenter gvp = ((GameViewPresenter)StartGame.instance.viewDic[GameViewPresenter.Vname]);
                        GameObject go = o as GameObject;
                        gvp.gameView.start = false;
                        gvp.ShowWindow(go);
                        StartGame.instance.gameManager.GameState = GameState.PAUSE;
                    }
                    else if (StartGame.instance.playerManager.player.car.life < 0)//比赛失败
                    {
                        GameViewPresenter gamvp = ((GameViewPresenter)StartGame.instance.viewDic[GameViewPresenter.Vname]);
                        gamvp.ShowOver();
                        gamvp.gameView.start = false;
                        StartGame.instance.gameManager.GameState = GameState.OVER;
                        StartGame.instance.gameManager.start = false;
                    }
                    else if (StartGame.instance.playerManager.player.car.life > 0)
                    {
                        GameViewPresenter gamvp = ((GameViewPresenter)StartGame.instance.viewDic[GameViewPresenter.Vname]);
                        gamvp.Restart(o as GameObject);
                    }

                }
                break;
            case ViewEvent.Accelerate:
                bool b = (bool)o;
                Accelerate(b);
                break;


        }

    }

    /// <summary>
    /// 加速的喷射效果
    /// </summary>
    /// <param name="b"></param>
    private void Accelerate(bool b)
    {
        // True adds 5000 to m_MaxTorque and false subtracts it, so calls must alternate for the
        // torque to return to its base value. accel counts each boost.
        if (b)
        {
            gvp.gameView.useNitrogen = true;
            CamFollow.instance.audioSource.Play();
            gvp.gameView.accel++;
            carView.m_MaxTorque = carView.m_MaxTorque + 5000;
        }
        else
        {
            CamFollow.instance.audioSource.Stop();
            gvp.gameView.useNitrogen = false;
            carView.m_MaxTorque = carView.m_MaxTorque - 5000;
        }
    }
}
