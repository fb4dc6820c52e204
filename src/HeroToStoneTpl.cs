using UnityEngine;

/// <summary>
/// Soul stones given for a hero already owned, by the hero's star level.
/// </summary>
public class HeroToStoneTpl : ScriptableObject
{
    public HeroToStone[] tpls;
}

[System.Serializable]
public class HeroToStone
{
    public int star_level;
    public int stone_num;
}
