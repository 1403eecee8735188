/*
 * On start, logs errors for an unset package name or missing GameInterface, and quits when the
 * package check fails.
 */
using UnityEngine;

public class RALMEVELCheck : MonoBehaviour {
    void Start()
    {
        if ("test".Equals(GameR.packageName))
        {
            Debug.LogError("Package Name Not Set");
        }
        if (GameInterface.gameInterface == null)
        {
            Debug.LogError("GameInterface Not Set");
        }
        if (!GameManagerA.CheckPackage())
        {
            Application.Quit();
        }
    }
}
