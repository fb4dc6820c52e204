/*
 * ScriptableObject asset mapping each VIP level to its introduction text.
 */
using UnityEngine;

public class VIPIntroductionTpl : ScriptableObject
{
    public VIPIntroduction[] tpls;
}

[System.Serializable]
public class VIPIntroduction
{
    public int Vip_Level;
    public string Vip_Introduction;
}
