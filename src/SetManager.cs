/*
 * Holds settings, marked as first run on construction, and mutes or unmutes every registered audio
 * source.
 */
using System.Collections.Generic;
using UnityEngine;

public class SetManager
{
    public Set set;

    public List<AudioSource> audioList = new List<AudioSource>();

    public SetManager()
    {
        set = new Set();
        set.isFirst = true;
    }

    public void SetMute(bool b)
    {
        for (int i=0; i< audioList.Count; i++)
        {
            // Null entries are skipped.
            if (audioList[i]!=null)
            {
                audioList[i].mute = b;
            }
        }
    }

}
