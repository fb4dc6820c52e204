using UnityEngine;

/// <summary>
/// Background of each hero's new-hero animation.
/// </summary>
public class HeroBgTpl : ScriptableObject
{
    public HeroBgTplItem[] tpls;
}

[System.Serializable]
public class HeroBgTplItem
{
    public int hero_id;
    public int BG;
}
