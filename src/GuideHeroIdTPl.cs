using UnityEngine;

/// <summary>
/// Heroes handed out by the guide; id is the hero's goods id, which equals the hero id.
/// </summary>
public class GuideHeroIdTPl : ScriptableObject
{
    public GuideHeroIdTPlItem[] tpls;
}

[System.Serializable]
public class GuideHeroIdTPlItem
{
    public int id;
}
