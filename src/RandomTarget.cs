/*
 * Returns the legal target at the index that mHero.Random draws over the list size.
 */
using System.Collections.Generic;

public class RandomTarget : TargetAI
{
    protected override Hero GetPreferredTarget( List<Hero> legalTargets )
    {
        return legalTargets[mHero.Random( 0, legalTargets.Count )];
    }
}
