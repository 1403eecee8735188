/*
 * Keeps the first instance's GameObject alive across scene loads and destroys any later duplicate.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class LoadLevelUnDestroy : MonoBehaviour
{
    public static GameObject Instance = null;


    void Awake()
    {
        if (Instance == null)
        {
            Instance = gameObject;
            DontDestroyOnLoad(transform.gameObject);
        }
        else
        {
            Destroy(transform.gameObject);
        }
    }
}
