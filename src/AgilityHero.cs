/*
 * Agility-type hero: each stat adds a scaled strengthex, agilityex or intelligenceex bonus to the
 * base Hero value, truncated to int.
 */
using UnityEngine;

public class AgilityHero : Hero
{
    public override Type type { get { return Type.Agility; } }
    public override int maxHealth { get { return base.maxHealth + strengthex * 18; } }
    public override int baseAttack { get { return (int)(base.baseAttack + agilityex * 1.4f); } }
    public override int baseMagic { get { return (int)(base.baseMagic + intelligenceex * 2.4f); } }
    public override int baseAntiMagic { get { return (int)(base.baseAntiMagic + intelligenceex * 0.1f); } }
    /// <summary>
    /// Both divisions are integer divisions: agilityex 30 and strengthex 20 add 2 + 2.
    /// </summary>
    public override int baseDefense { get { return (int)(base.baseDefense + agilityex / 14 + strengthex / 7); } }
    public override int basePhyCrit { get { return (int)(base.basePhyCrit + agilityex * 0.4f); } }
}
