using UnityEngine;

/// <summary>
/// One row per team level, starting at level 1.
/// </summary>
public class PlayerLevelUpTpl : ScriptableObject
{
    public PlayerLevelUpTplItem[] tpls;
}

[System.Serializable]
public class PlayerLevelUpTplItem
{
    public int exp;                     //升到下一级的累计经验
    public int hero_max_lv;
    public int physical_strength_max;
    public int add_ps;                  //升到该级送的体力
}
