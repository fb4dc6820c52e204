/*
 * Asset-backed table: a ScriptableObject holding a serializable array of three-integer exchange
 * rows.
 */
using UnityEngine;

public class PhyStrengthExchange : ScriptableObject
{
    public PhyStrengthExchangeItem[] tpls;
}

[System.Serializable]
public class PhyStrengthExchangeItem
{
    public int diamond;
    public int phyStrength;
    public int vip;
}
