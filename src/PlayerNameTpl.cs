using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Parts of random player names: one of each list, in order.
/// </summary>
public class PlayerNameTpl : ScriptableObject
{
    public PlayerNameTplItem[] tpls;
}

[System.Serializable]
public class PlayerNameTplItem
{
    public List<string> nameA;
    public List<string> nameB;
    public List<string> nameC;
}
