/*
 * Describes one map's mode, ids, name and coins; its unlock flag is saved in PlayerPrefs by id and
 * defaults to true when unsaved.
 */
using UnityEngine;
using System.Xml.Serialization;

public class Map
{
    public const string STR_MAPACTIVE = "Map.Active";

    public GameType type;

    public int id;

    public int modelId;

    public string name;

    public int coins;

    public bool Locked
    {
        get
        {
            return PreviewLabs.PlayerPrefs.GetBool(STR_MAPACTIVE + id, true);
        }
        set
        {
            PreviewLabs.PlayerPrefs.SetBool(STR_MAPACTIVE + id, value);
        }
    }
}
