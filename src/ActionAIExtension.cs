/*
 * Holds the base rule that a hero's AI checks before running an action: a super action passes only
 * once the hero's energy has reached its maximum, and every other action passes.
 */
using UnityEngine;

public class ActionAIExtension:MonoBehaviour
{
	private Hero _mHero;
	protected Hero mHero
	{
		get
		{
			if(_mHero==null)
			{
				_mHero=GetComponent<Hero>();
			}
			return _mHero;
		}
	}
    public virtual bool CanExcute(HeroAction action)
    {
        return !action.isSuperAction || mHero.energy >= mHero.maxEnergy;
    }

	protected virtual void OnDestroy()
	{
		_mHero=null;
	}
}
