/*
 * Freezes a hero for lifeTime. Change forces the state to Disabled, timeScale is set to 0 to stop
 * the animation, and the current action quits. When HSV is non-zero, the animation is tinted with
 * it. A newer Frozen from the same actor replaces the older one. Only the last Frozen to be
 * removed clears the tint to zero, sets a living hero to Ready and restores timeScale to the
 * hero's attackTimeScale.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent(typeof(Hero))]
public class Frozen : StateEffect
{
    public GameObject fx;
    public float lifeTime = 2f;
    /// <summary>
    /// Zero means no tint; any other value is written to H, S and V in x, y, z order.
    /// </summary>
    public Vector3 HSV = Vector3.zero;
    private bool isActive = true;

    new protected void Start()
    {
        base.Start();

        var sameEffect = new List<Frozen>(GetComponents<Frozen>());
        foreach (var item in sameEffect)
        {
            if (item != this && item.actor == actor)
            {
                Destroy(item);
            }
        }
        AddPersistentFX(fx);
        StartCoroutine(Wake());
        mHero.state = Change(Hero.State.Disabled);
        mHero.mAnimation.timeScale = 0f;

        if (HSV != Vector3.zero)
        {
            mHero.mAnimation.H = HSV.x;
            mHero.mAnimation.S = HSV.y;
            mHero.mAnimation.V = HSV.z;
        }
        if (mHero.mAction != null)
            mHero.mAction.forceQuit = true;
    }

    IEnumerator Wake()
    {
        yield return StartCoroutine(WaitForSuperAction.Do(lifeTime));
        isActive = false;
        Destroy(this);
    }

    public override Hero.State Change(Hero.State state)
    {
        if (!isActive)
            return state;

        if (state == Hero.State.Disabled || state == Hero.State.Ready || state == Hero.State.InAction)
            return Hero.State.Disabled;
        else
            return state;
    }

    new protected void OnDestroy()
    {
        var sameEffect = new List<Frozen>(GetComponents<Frozen>());
        // Exists(s => s != this) is false only when this is the last Frozen on the hero, so
        // freezes from different actors keep the hero frozen until all of them end.
        if (HSV != Vector3.zero && !sameEffect.Exists(s => s != this))
        {
           mHero.mAnimation.H = 0f;
           mHero.mAnimation.S = 0f;
           mHero.mAnimation.V = 0f;
        }
        isActive = false;
        if (!sameEffect.Exists(s => s != this) && mHero.state != Hero.State.Dead)
        {
            mHero.state = Hero.State.Ready;
        }
        if (!sameEffect.Exists(s => s != this))
            mHero.mAnimation.timeScale = mHero.attackTimeScale;
        if (mHero.dynamicData.tplID != 10025) JZLog.Log("------2---->");
        base.OnDestroy();
    }
}
