/*
 * Extends Turn with a difficulty level and limits on hero types, hero count, hero level and
 * heroLimit.
 */
using UnityEngine;
using System.Collections.Generic;

public class ActivityTurn : Turn
{
    public DifficultyLevel difficultyLevel;
    public List<Hero.Type> heroTypeLimit;
    public int heroCountLimit;
    public int heroLevelLimit;
    public List<int> heroLimit;
}
