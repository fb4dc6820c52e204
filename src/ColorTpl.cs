using UnityEngine;

/// <summary>
/// Frame colour of each grade colour (ItemManager.GradeColor).
/// </summary>
public class ColorTpl : ScriptableObject
{
    public EquipColor[] tpls;
}

[System.Serializable]
public class EquipColor
{
    public byte colorType;
    public byte[] color;        //r,g,b
}
