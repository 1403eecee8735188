/*
 * Holds one car's stats and runtime values and stores its unlock flag in PlayerPrefs under the
 * prefix plus id.
 */
using Object=UnityEngine.Object;
using System;
using System.Xml.Serialization;
using UnityEngine;



public class Car
{
    public const string STR_CARACTIVE = "C.active";

    public int id;

    public string name;

    public int maxLife;

    public int life;

    public int price;

    public float nitrogen;

    public CarLevel carLevel;

    public float maxFuel;

    public float currentFuel;

    public float maxSpeed;

    public float currentSpeed;

    public float maxSteerAngle;

    /// <summary>
    /// 是否解锁
    /// </summary>
    public bool Locked
    {
        get
        {
            // Missing entries default to true, so a car that was never saved reads as locked.
            return PreviewLabs.PlayerPrefs.GetBool(STR_CARACTIVE + id, true);
        }
        set
        {
            PreviewLabs.PlayerPrefs.SetBool(STR_CARACTIVE + id, value);
        }
    }

    public void SetActive(bool active)
    {
        Locked = active;

        // Writes the same flag under a name-based key too, then flushes both to storage.
        PreviewLabs.PlayerPrefs.SetBool(STR_CARACTIVE + name, active);

        PreviewLabs.PlayerPrefs.Flush();
    }

}
