/*
 * ScriptableObject asset that holds a list of TurnChapters groups.
 */
using UnityEngine;


using System.Collections.Generic;

public class AllTurnChapters : ScriptableObject
{
    public List<TurnChapters> allChapters;
}
