/*
 * Serializable reward entry holding an item type, id, count and possible value; the Type values
 * skip 4.
 */
using UnityEngine;

[System.Serializable]
public class TurnReward
{
    public Type itemType;
    public int itemId;
    public int count;
    public int possible;

    public enum Type
    {
        None = 0,
        Coin = 1,
        Exp = 2,
        Item = 3,
        Diamond = 5,
    }
}
