/*
 * Asset-backed table: a ScriptableObject holding a serializable array of four-integer exchange
 * rows.
 */
using UnityEngine;

public class CoinExchange : ScriptableObject
{
    public CoinExchangeItem[] tpls;
}

[System.Serializable]
public class CoinExchangeItem
{
    public int diamond;
    public int coin;
    public int critPossible;
    public int vip;
}
