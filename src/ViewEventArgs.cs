/*
 * Plain data classes passed with game-over results and scene change requests.
 */
using UnityEngine;

public class GameOverArgs
{
    public float distances;
    public int coins;
    public int score;

}

public class SceneArgs
{
    public int scene;
    public GameType type;
}
