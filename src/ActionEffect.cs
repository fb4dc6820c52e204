/*
 * Base for action effects. The Hero and HeroAction on the same GameObject are looked up on first
 * read and cached, and both cached references are cleared when the component is destroyed.
 */
using UnityEngine;

public abstract class ActionEffect : MonoBehaviour
{
    private Hero _mHero;
    private HeroAction _mHeroAction;

    protected Hero mHero
    {
        get
        {
            if (_mHero == null)
            {
                _mHero = GetComponent<Hero>();
            }
            return _mHero;
        }
    }

    protected HeroAction mHeroAction
    {
        get
        {
            if (_mHeroAction == null)
            {
                _mHeroAction = GetComponent<HeroAction>();
            }
            return _mHeroAction;
        }
    }

    protected virtual void OnDestroy()
    {
        _mHeroAction = null;
        _mHero = null;
    }
}
