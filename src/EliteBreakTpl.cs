using UnityEngine;

/// <summary>
/// Diamond cost of each elite turn reset, by how many resets were made today.
/// </summary>
public class EliteBreakTpl : ScriptableObject
{
    public EliteBreakTplItem[] tpls;
}

[System.Serializable]
public class EliteBreakTplItem
{
    public int break_num;
    public int diamond;
}
