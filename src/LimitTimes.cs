/*
 * Bars attackers of template tplID once count reaches maxCount, lets other templates through, and
 * stays after the hero dies.
 */
using UnityEngine;

public class LimitTimes : TargetEffect
{
    public int tplID = 0;
    public int count = 0;
    public int maxCount = 1;

    new protected void Start()
    {
        base.Start();
        _isDestroyWhenHeroDie = false;
    }

    public override bool IsLegalAttacker(Hero attacker)
    {
        return attacker.dynamicData.tplID != tplID || count < maxCount;
    }
}
