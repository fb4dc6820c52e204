/*
 * Runs a skill that lifts each target into the air and then hits it. Attack starts four things and
 * then waits for the attack animation to finish: the caster's attack FX, the per-target sequence
 * in _ToFX, and the super-action pause. _ToFX marks every distinct target with Unreachable and
 * spawns the hit FX after fxDelay. After moveDelay it lifts the targets one by one through UpDown,
 * waiting applyInterval between them. Each lifted target gets ApplyEffect once its rise time has
 * passed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using JZWLEngine.Managers;

public class AssaultTarget : HeroAction
{
    public GameObject fx;
    public bool isFloat = false;
    public int applyInterval = 100;
    public int fxDelay = 100;
    public bool isPlayAtTargetPos = true;
    public Vector3 upPos = new Vector3(0, 2.0f, 0);
    public int moveDelay = 10;
    public int upTime = 30;
    public int waitTime = 20;
    /// <summary>
    /// Timing fields are stored as integers and scaled by 0.01 before they reach
    /// WaitForSuperAction, so applyInterval 100 becomes a delay of 1.0.
    /// </summary>
    protected float _applyInterval { get { return applyInterval * 0.01f; } }
    private float _fxDelay { get { return fxDelay * 0.01f; } }
    private float _moveDelay { get { return moveDelay * 0.01f; } }
    private float _upTime { get { return upTime * 0.01f; } }
    private float _waitTime { get { return waitTime * 0.01f; } }
    protected override IEnumerator Attack(List<Hero> targets)
    {
        StartCoroutine(PlayAttackFX());
        StartCoroutine(_ToFX(targets));
        _SuperActionPause(targets);

        yield return StartCoroutine(WaitForSuperAction(mHero.SetAnimation(mHeroAnimation, false)));
    }

    private IEnumerator _ToFX(List<Hero> targets)
    {
        // Duplicates are dropped so that a hero listed twice is marked, lifted and hit only once;
        // the log line below reports that case.
        List<Hero> ts = new List<Hero>();
        foreach (var target in targets)
        {
            if (!ts.Contains(target))
                ts.Add(target);
        }
        if (targets.Count != ts.Count)
            JZLog.Log( "错误：AssaultTarget不能对同一英雄多重施法");
        foreach (var t in ts)
        {
            t.AddEffect<Unreachable>();
        }
        yield return StartCoroutine(WaitForSuperAction(_fxDelay));
        // A cancel during fxDelay must remove the Unreachable markers added above, or the targets
        // would keep them.
        if (forceQuit)
        {
            foreach (Hero t in ts)
            {
                Destroy(t.GetComponent<Unreachable>());
            }
            yield break;
        }
        foreach (var t in ts)
        {
            _OnFX(t);
        }
        yield return StartCoroutine(WaitForSuperAction(_moveDelay));
        // If forceQuit is raised mid-loop, the interval wait ends early and each remaining target
        // only has its marker removed instead of being lifted.
        foreach (Hero t in ts)
        {
            if (forceQuit)
            {
                Destroy(t.GetComponent<Unreachable>());
            }
            else
            {
                _UpDown(t, t.GetComponent<Unreachable>());
                yield return StartCoroutine(WaitForSuperAction(_applyInterval));
            }
        }
    }

    private void _OnFX(Hero target)
    {
        if (_hasCameraShake)
            CameraFX.Shake();
        if (fx != null)
        {
            if (isPlayAtTargetPos)
            {
                GameObject go = Pool.Get(fx, target.BottomFXPosition, Quaternion.identity);
                MoveEffect me = go.GetComponent<MoveEffect>();
                // With a MoveEffect component, the spawned FX is handed this action; otherwise it
                // is parented to the target so it follows that hero.
                if (me != null)
                    me.mHeroAction = this;
                else
                    go.transform.parent = target.transform;
            }
            else
            {
                GameObject go = Pool.Get(fx, mHero.BottomFXPosition, Quaternion.identity);
                MoveEffect me = go.GetComponent<MoveEffect>();
                // The same choice as above, but the FX spawns at the caster and follows the
                // caster.
                if (me != null)
                    me.mHeroAction = this;
                else
                    go.transform.parent = mHero.transform;
            }
        }
        else
            Debug.LogError(mHero.dynamicData.tplID + " 的AssaultTarget技能缺少FX");
    }

    private void _UpDown(Hero target, Unreachable unreachable)
    {
        UpDown ud = target.AddEffect<UpDown>();
        ud.mHeroAction = this;
        // The target is raised by upPos over upTime, held for waitTime, and given its Unreachable
        // marker and isFloat to manage.
        ud.Do(target.transform.position + upPos, _upTime, _waitTime, unreachable, isFloat);
        // The hit is scheduled after upTime with canForceQuit false, so it still lands if the
        // caster dies after the lift has begun; upTime 30 gives a delay of 0.3.
        StartCoroutine(WaitForSuperAction(_upTime, ApplyEffect, target, false));
    }


    protected override void OnDestroy()
    {
        base.OnDestroy();
        fx = null;
    }
}
