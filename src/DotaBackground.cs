/*
 * Keeps a list of background names, one of which is reserved for PvP, and picks a random
 * background that isn't the PvP one.
 */
using UnityEngine;
using System.Collections.Generic;

public class DotaBackground : ScriptableObject
{
    public List<string> all;
    public string pvpBg = "3005";

    public List<string> allWithoutPvp
    {
        get
        {
            // Builds a new filtered list on every access, so Random() filters the whole list up to
            // three times.
            return all.FindAll(item => item != pvpBg);
        }
    }

    public bool Exist(string name)
    {
        return all.Exists(n => n == name);
    }

    public string Random()
    {
        int index = UnityEngine.Random.Range(0, allWithoutPvp.Count);
        Debug.Log("DotaBackground " + index);
        // When the list is empty or holds only pvpBg, Range(0, 0) returns 0, but no element is
        // read and null is returned.
        if (allWithoutPvp.Count > 0)
        {
            Debug.Log("DotaBackground " + allWithoutPvp[index]);
            return allWithoutPvp[index];
        }
        else
        {
            Debug.Log("DotaBackground return null");
            return null;
        }
    }
}
