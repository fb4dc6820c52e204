/*
 * Immunity marker for magic and physical kinds, queried through IsImunity. A second armor from the
 * same actor extends the first one's timer instead of stacking. When the timer runs out, the armor
 * is removed only if the hero is still alive.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ImunityArmor : HeroEffect
{
    public Hero actor;
    public float lifeTime = 2.0f;
    public bool isTriggerOnDie;
    public bool isMagic = true;
    public GameObject fx;
    public bool isPhy;

    /// <summary>
    /// Created for every kept armor, even when lifeTime is 0 and no timer runs, so merging
    /// newcomers can always add to it.
    /// </summary>
    WaitForSuperAction _waker;

	protected void Start () 
    {
        base.Start();
        var ias = new List<ImunityArmor>(GetComponents<ImunityArmor>());
        foreach (var ia in ias)
        {
            if (ia != this && IsSameWith(ia))
            {
                ia._waker.lifeTime += lifeTime;
                Destroy(this);
                return;
            }
        }
        AddPersistentFX(fx);
        _waker = new WaitForSuperAction();
        _waker.lifeTime = lifeTime;
        if (lifeTime > 0)
        {
            StartCoroutine(Wake());
        }
	}
    IEnumerator Wake()
    {
        yield return StartCoroutine(_waker.Do());
        if (mHero.state != Hero.State.Dead)
        {
            Destroy(this);
        }
    }
    /// <summary>
    /// The argument chooses the kind being asked about: magic checks the isMagic field, physical
    /// checks isPhy.
    /// </summary>
    public bool IsImunity(bool isMagic)
    {
        return ((isMagic && this.isMagic) || (!isMagic && isPhy));
    }
    public bool IsSameWith(ImunityArmor armor)
    {
        return actor == armor.actor;
    }
}
