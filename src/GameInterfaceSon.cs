/*
 * Extends the base coin handler with a mode switch: in coin mode the amount is credited to the
 * player and the menu refreshes, otherwise the call restores one car life and, outside the Menu
 * scene, resumes play.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameInterfaceSon : GameInterface {
    public override void AddCoins(int coins)
    {
        base.AddCoins(coins);
        if (StartGame.instance.isCoins)
        {
            StartGame.instance.playerManager.AddCoins(coins);
            Debug.Log("加钱");
            MenuViewPresenter mp = StartGame.instance.viewDic[MenuViewPresenter.Vname] as MenuViewPresenter;
            mp.UpdateShowPlayerInfo(StartGame.instance.playerManager.player);
        }
        else
        {
            // The coins amount is unused here; each call adds exactly one life.
            StartGame.instance.carManager.currentCar.life += 1;
            // Clamps to maxLife, e.g. life 3 of max 3 becomes 4, then back to 3.
            if (StartGame.instance.carManager.currentCar.life > StartGame.instance.carManager.currentCar.maxLife)
            {
                StartGame.instance.carManager.currentCar.life = StartGame.instance.carManager.currentCar.maxLife;
            }
            if (SceneManager.GetActiveScene().name != "Menu")
            {
                PoolManager.Instance.EveryOneEnabled(true);
                StartGame.instance.playerManager.player.car.life = 0;
                // Releases the car's Rigidbody from kinematic mode and sets the game view's start
                // flag so play continues.
                StartGame.instance.viewDic[CarViewPresenter.Vname].gameObject.GetComponent<Rigidbody>().isKinematic = false;
                GameViewPresenter gp = StartGame.instance.viewDic[GameViewPresenter.Vname] as GameViewPresenter;
                gp.gameView.start = true;
            }
        }
    }
}
