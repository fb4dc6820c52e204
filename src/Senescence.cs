/*
 * For lifeTime, adds three effects to the hero: physical-only ImunityArmor, an ActionByDamageType
 * that allows magic but not physical, and a magic-only RateArmor with rate magicDamageRate. It can
 * also tint the skeleton. Both armours carry their own lifeTime, while the ActionByDamageType is
 * kept in _adt and destroyed here. Change leaves the state unchanged. A newer instance from the
 * same actor replaces the older one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent(typeof(Hero))]
public class Senescence : StateEffect
{
    public GameObject fx;
    public float magicDamageRate = 2f;
    public float lifeTime = 2f;
    /// <summary>
    /// White means no tint; any other colour is applied to the skeleton and undone on removal.
    /// </summary>
    public Color color;

    private Color _color;
    private ActionByDamageType _adt;

    new protected void Start()
    {
        base.Start();

        var sameEffect = new List<Senescence>(GetComponents<Senescence>());
        bool inheritedColor = false;
        foreach (var item in sameEffect)
        {
            // A tinted effect still on the hero already holds the untinted colour; keep that one.
            if (item != this && item.color != Color.white && color != Color.white)
            {
                _color = item._color;
                inheritedColor = true;
                if (item.actor == actor)
                    item.color = Color.white;
            }
            if (item != this && item.actor == actor)
            {
                Destroy(item);
            }
        }

        var ia = mHero.AddEffect<ImunityArmor>();
        ia.lifeTime = lifeTime;
        ia.isMagic = false;
        ia.isPhy = true;
        ia.actor = actor;

        _adt = mHero.AddEffect<ActionByDamageType>();
        _adt.isMagicLegal = true;
        _adt.isPhyLegal = false;

        var ra = mHero.AddEffect<RateArmor>();
        ra.rate = magicDamageRate;
        ra.lifeTime = lifeTime;
        ra.fxPos = fxPos;
        ra.actor = mHero;
        ra.influentMagic = true;
        ra.influentPhy = false;

        if (color != Color.white)
        {
            // _color keeps the skeleton's colour from before the first tint.
            if (!inheritedColor)
                _color = new Color(mAnimation.skeleton.R,mAnimation.skeleton.G,mAnimation.skeleton.B,mAnimation.skeleton.A);
            mAnimation.skeleton.R = color.r;
            mAnimation.skeleton.G = color.g;
            mAnimation.skeleton.B = color.b;
            mAnimation.skeleton.A = color.a;
        }
        AddPersistentFX(fx);
        StartCoroutine(Wake());
    }

    IEnumerator Wake()
    {
        yield return StartCoroutine(WaitForSuperAction.Do(lifeTime));
        Destroy(this);
    }

    public override Hero.State Change(Hero.State state)
    {
        return state;
    }

    new protected void OnDestroy()
    {
        if (color != Color.white)
        {
            mAnimation.skeleton.R = _color.r;
            mAnimation.skeleton.G = _color.g;
            mAnimation.skeleton.B = _color.b;
            mAnimation.skeleton.A = _color.a;
        }

        if (_adt != null)
            Destroy(_adt);
        base.OnDestroy();
    }
}
