using UnityEngine;

/// <summary>
/// System notice texts shown by the horn; #1, #2 ... take the notice's parameters.
/// </summary>
public class HornTpl : ScriptableObject
{
    public HornList[] tpls;
}

[System.Serializable]
public class HornList
{
    public int id;
    public string content;
}
