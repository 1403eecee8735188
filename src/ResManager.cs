using UnityEngine;

/// <summary>
/// Loads prefabs from Resources by name, such as "Car0".
/// </summary>
public class ResManager
{
    static ResManager instance;

    public static ResManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ResManager();
            }
            return instance;
        }
    }

    public Object LoadPrefab(string name)
    {
        return Resources.Load(name);
    }
}
