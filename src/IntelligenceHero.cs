/*
 * Intelligence-type hero whose stats add attribute bonuses to the base Hero values. It matches
 * StrengthHero except that attack grows with intelligence instead of strength.
 */
using UnityEngine;

public class IntelligenceHero : Hero
{
    public override Type type
    {
        get
        {
            return Type.Intelligence;
        }
    }

    public override int maxHealth
    {
        get
        {
            return base.maxHealth + strengthex * 18;
        }
    }

    public override int baseAttack
    {
        get
        {
            // The float terms are summed and then truncated. For example, base 100, intelligenceex
            // 10 and agilityex 7 give (int)112.8 = 112.
            return (int)(base.baseAttack + intelligenceex * 1 + agilityex * 0.4f);
        }
    }

    public override int baseMagic
    {
        get
        {
            // Each intelligence point adds 2.4 magic before truncation, so 5 points add 12.
            return (int)(base.baseMagic + intelligenceex * 2.4f);
        }
    }

    public override int baseAntiMagic
    {
        get
        {
            return (int)(base.baseAntiMagic + intelligenceex * 0.1f);
        }
    }

    public override int baseDefense
    {
        get
        {
            return (int)(base.baseDefense + agilityex / 14 + strengthex/7);
        }
    }

    public override int basePhyCrit
    {
        get
        {
            return (int)(base.basePhyCrit + agilityex * 0.4f);
        }
    }
}
