/*
 * Allows every attacker and is kept when the hero dies.
 */
using UnityEngine;

public class Summoned : TargetEffect
{
    new protected void Start()
    {
        base.Start();
        _isDestroyWhenHeroDie = false;
    }

    public override bool IsLegalAttacker(Hero attacker)
    {
        return true;
    }
}
