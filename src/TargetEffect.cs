/*
 * Base for effects that decide, through IsLegalAttacker, whether an attacker may target the hero.
 */
using UnityEngine;

public abstract class TargetEffect : HeroEffect
{
    public abstract bool IsLegalAttacker(Hero attacker);
}
