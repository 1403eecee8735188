/*
 * Builds a fixed list of four maps on construction, selects the first, and lets callers switch the
 * current map and its game type by index.
 */
using System.Collections.Generic;
using UnityEngine;

public class MapManager
{
    public Map currentMap;

    public List<Map> mapLists = new List<Map>();

    public MapManager()
    {
        Init();
        currentMap = mapLists[0];
    }

    void Init()
    {
        Map map = new Map();

        map.id = 0;
        map.name = "乡村";
        map.type = GameType.One;
        // Setting Locked writes PlayerPrefs, so maps 0 and 1 are stored as false on every
        // construction; maps 2 and 3 keep stored or default values.
        map.Locked = false;
        map.coins = 100;

        mapLists.Add(map);

        map = new Map();

        map.id = 1;
        map.type = GameType.One;
        map.name = "冬季";
        map.Locked = false;
        map.coins = 500;

        mapLists.Add(map);

        map = new Map();

        map.id = 2;
        map.type = GameType.One;
        map.name = "沙漠";
        map.coins = 5000;

        mapLists.Add(map);

        map = new Map();

        map.id = 3;
        map.type = GameType.One;
        map.name = "城市";
        map.coins = 5000;

        mapLists.Add(map);
    }

    public void SetMap(int id, GameType gt)
    {
        if (id >= mapLists.Count)
        {
            Debug.LogError("地图设置不正确");
        }
        currentMap = mapLists[id];
        currentMap.type = gt;
    }
}
