/*
 * Switches a hero's action AI on and off in response to hero and match events. Awake fetches the
 * DotaProxy from the PureMVC facade. Outside replays, it subscribes handlers: death, the end of
 * the current order and match timeout disable the component, while revive, walking to battle and
 * being ready for battle enable it. The component always ends Awake disabled, so a subclass's
 * frame methods run only between those events. OnDestroy removes the same handlers under the same
 * replay check.
 */
using UnityEngine;
using PureMVC.Patterns;

public abstract class ActionAI : MonoBehaviour
{
    private Hero _mHero;
    private HeroAI _mHeroAI;

    protected DotaProxy _dotaProxy;

    /// <summary>
    /// Found with GetComponent on first use and then cached, so the lookup happens once until
    /// OnDestroy clears the field.
    /// </summary>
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

    protected HeroAI mHeroAI
    {
        get
        {
            if (_mHeroAI == null)
            {
                _mHeroAI = GetComponent<HeroAI>();
            }
            return _mHeroAI;
        }
    }

    protected void Awake()
    {
        _dotaProxy = Facade.Instance.RetrieveProxy(DotaProxy.NAME) as DotaProxy;
        if (_dotaProxy != null && !_dotaProxy.isReplay)
        {
            mHero.die += mHero_die;
            mHero.revive += mHero_revive;
            mHeroAI.walkToBattle += mHeroAI_walkToBattle;
            mHeroAI.readyForBattle += mHeroAI_readyForBattle;
            _dotaProxy.onCurrentOrderOver += _dotaProxy_onCurrentOrderOver;
            _dotaProxy.onDotaTimeOut += _dotaProxy_onDotaTimeOut;
        }
        // This runs even in a replay, where no handler in this class is subscribed to enable the
        // component again.
        enabled = false;
    }



    void mHero_revive()
    {
        enabled = true;
    }

    void mHero_die()
    {
        enabled = false;
    }

	void _dotaProxy_onDotaTimeOut()
	{
		enabled = false;
	}

    void _dotaProxy_onCurrentOrderOver()
    {
        enabled = false;
    }

    void mHeroAI_walkToBattle()
    {
        enabled = true;
    }

    void mHeroAI_readyForBattle()
    {
        enabled = true;
    }

    protected virtual void OnDestroy()
    {
        // Uses the same condition as Awake, so only handlers that were actually added get removed.
        if (_dotaProxy != null && !_dotaProxy.isReplay)
        {
            mHero.die -= mHero_die;
            mHero.revive -= mHero_revive;
            _dotaProxy.onCurrentOrderOver -= _dotaProxy_onCurrentOrderOver;
            _dotaProxy.onDotaTimeOut -= _dotaProxy_onDotaTimeOut;
            mHeroAI.walkToBattle -= mHeroAI_walkToBattle;
            mHeroAI.readyForBattle -= mHeroAI_readyForBattle;
        }
        _dotaProxy = null;
        _mHero = null;
    }
}
