/*
 * Adds baseValue plus deltaByLv per action level to values of the matching property; other values
 * pass through unchanged.
 */
using UnityEngine;

public class ActionPropertyEffect : ActionEffect
{
	public HeroProperty property;
	public int baseValue;
	public int deltaByLv;

	public int Change (HeroProperty property, int value)
	{
		if (this.property == property) {
			return value + baseValue + deltaByLv * mHeroAction.levelIndex;
		}
		return value;
	}
}
