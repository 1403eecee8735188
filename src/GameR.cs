using UnityEngine;

public class GameR {
    public static GameState gameState;
    /// <summary>
    /// "test" is the unset marker that RALMEVELCheck reports as an error.
    /// </summary>
    public static string packageName = "test";
}
