/*
 * Tracks game state and the over and start flags, and spawns the player's selected car at the
 * scene's spawn point.
 */
using UnityEngine;

public class GameManager
{

    private GameState gameState;

    public bool bGameOver = false;

    public  bool start;

    public GameState GameState
    {
        get { return gameState; }
        set { gameState = value; }
    }

    public void LoadMaps()
    {
    }

    public GameObject LoadCars()
    {

        // Needs an object named SpawnPoint in the loaded scene.
        GameObject SpawnPoint = GameObject.Find("SpawnPoint").gameObject;

        Car car0 = StartGame.instance.playerManager.player.car;
        // The prefab name is Car plus the car id, e.g. Car2 for id 2.
        GameObject car = MonoBehaviour.Instantiate(ResManager.Instance.LoadPrefab("Car" + car0.id)) as GameObject;
        car.transform.position = SpawnPoint.transform.position;
        car.transform.rotation = SpawnPoint.transform.rotation;

        return car;
    }

    public void LoadPlayer()
    {
    }

    public void GameUpdate()
	{
	}

	public void GameOver()
	{
	}
}
