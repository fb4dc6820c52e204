using UnityEngine;

/// <summary>
/// Functions opened at a team level, VIP level or rank (LimitType).
/// </summary>
public class OpenLimitTpl : ScriptableObject
{
    public OpenLimitTplItem[] tpls;
}

[System.Serializable]
public class OpenLimitTplItem
{
    public string id;
    public byte type;
    public int openlevel;
    public int canShowFunctionOpen;     //1:升级时提示开放
    public string des;
    public string icon;
}
