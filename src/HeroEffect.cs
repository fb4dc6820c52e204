/*
 * Base for all effects attached to a hero object. Awake subscribes to the hero's die event and the
 * DotaProxy order-over event, and the two protected flags decide whether each event destroys the
 * effect. Subclasses call AddPersistentFX to attach a pooled visual and Occur to notify listeners
 * on that visual. OnDestroy unsubscribes, recycles the visual and calls the hero's EffectEvent.
 */
using UnityEngine;
using PureMVC.Patterns;

/// <summary>
/// 与英雄相关的特效
/// </summary>
public abstract class HeroEffect : MonoBehaviour
{
    public EffectPos fxPos = EffectPos.Bottom;

    public delegate void HeroEffectEventHandler();
    public event HeroEffectEventHandler occur;

    protected GameObject fxObj;

    Hero _mHero;

    /// <summary>
    /// Read when the events fire, not in Awake, so subclasses can change them in Start.
    /// </summary>
    protected bool _isDestroyWhenHeroDie = true;
    protected bool _isDestroyWhenOrderOver = true;

    /// <summary>
    /// Looked up once with GetComponent and cached; OnDestroy clears the cache.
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
    protected SkeletonAnimation mAnimation
    {
        get
        {
            return mHero.mAnimation;
        }
    }
    /// <summary>
    /// Fetched from the PureMVC Facade on every access rather than cached.
    /// </summary>
    protected DotaProxy _dotaProxy
    {
        get
        {
            return Facade.Instance.RetrieveProxy(DotaProxy.NAME) as DotaProxy;
        }
    }
    protected void Awake()
    {
        mHero.die += mHero_die;
        _dotaProxy.onCurrentOrderOver += _dotaProxy_onCurrentOrderOver;
    }
    void _dotaProxy_onCurrentOrderOver()
    {
        if (_isDestroyWhenOrderOver)
        {
            Destroy(this);
        }
    }
    void mHero_die()
    {
        if (_isDestroyWhenHeroDie)
        {
            Destroy(this);
        }
    }
    protected void Start()
    {

    }
    protected virtual void OnDestroy()
    {
        mHero.die -= mHero_die;
        if (_dotaProxy != null)
        {
            _dotaProxy.onCurrentOrderOver -= _dotaProxy_onCurrentOrderOver;
        }
        if (fxObj != null)
        {
            Pool.Recycle(fxObj);
        }
        if (mHero != null)
        {
            mHero.EffectEvent();
        }
        _mHero = null;
    }
    protected void Occur()
    {
        if (occur != null)
        {
            occur.Invoke();
        }
    }
    /// <summary>
    /// Returns null and leaves fxObj unchanged when fx is null. The current _isDestroyWhenOrderOver
    /// value goes to AddHeroFX, so a subclass that changes it must do so before this call. An fx
    /// carrying HeroEffectFX is tied to this effect's occur event, and only the last object is kept
    /// in fxObj for recycling.
    /// </summary>
    protected GameObject AddPersistentFX(GameObject fx)
    {
        if (fx == null)
        {
            return null;
        }
        fxObj = mHero.AddHeroFX(fx, fxPos, true, null, _isDestroyWhenOrderOver);
        var objfx = fxObj.GetComponent<HeroEffectFX>();
        if (objfx != null)
        {
            objfx.AssignEffect(this);
        }
        return fxObj;
    }
}
