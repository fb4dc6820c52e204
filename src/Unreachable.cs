/*
 * Makes the hero untargetable: IsLegalAttacker rejects every attacker.
 */
using UnityEngine;

public class Unreachable : TargetEffect
{
    public override bool IsLegalAttacker(Hero attacker)
    {
        return false;
    }
}
