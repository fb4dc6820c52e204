/*
 * ScriptableObject asset pairing an id with a TurnReward list and a maxCount that defaults to 3.
 */
using UnityEngine;
using System.Collections.Generic;
public class AllTurnReward : ScriptableObject
{
    public int id;
    public List<TurnReward> items;
    public int maxCount = 3;
}
