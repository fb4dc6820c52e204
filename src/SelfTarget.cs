/// <summary>
/// Always prefers the hero that owns the action and ignores the legal list.
/// </summary>
public class SelfTarget : TargetAI
{
	protected override Hero GetPreferredTarget (System.Collections.Generic.List<Hero> legalTargets)
	{
		return mHeroAction.mHero;
	}
}
