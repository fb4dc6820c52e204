/*
 * Runs a single-target launch skill. Attack plays the attack FX, calls _OnFX on the first target
 * after fxDelay, and starts the super-action pause while the attack animation plays. _OnFX spawns
 * the hit FX and calls ApplyEffect after hitDelay. The overridden _ApplyEffect lifts every target
 * with Unreachable and UpDown and waits for the lift to finish. Only then does it run the base
 * per-target hit loop through _ParentApplyEffect.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using JZWLEngine.Managers;

public class AssaultTargets : HeroAction
{
    public GameObject fx;
    public int fxDelay = 100;
    public bool isPlayAtTargetPos = true;
    public Vector3 upPos = new Vector3(0, 2.0f, 0);
    public int hitDelay = 10;
    public int upTime = 30;
    public int waitTime = 20;
    private float _fxDelay { get { return fxDelay * 0.01f; } }
    private float _hitDelay { get { return hitDelay * 0.01f; } }
    private float _upTime { get { return upTime * 0.01f; } }
    private float _waitTime { get { return waitTime * 0.01f; } }
    protected override IEnumerator Attack(List<Hero> targets)
    {
        // Only targets[0] is used; any extra targets are reported and otherwise ignored.
        if (targets.Count > 1)
            Debug.LogError("错误：AssaultTargets不支持多重施法");
        StartCoroutine(PlayAttackFX());
        StartCoroutine(WaitForSuperAction(_fxDelay, _OnFX, targets[0]));
        _SuperActionPause(targets);
        yield return StartCoroutine(WaitForSuperAction(mHero.SetAnimation(mHeroAnimation, false)));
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
                // With a MoveEffect, the FX is handed this action; otherwise it is parented to the
                // hero it spawned on.
                if (me != null)
                    me.mHeroAction = this;
                else
                    go.transform.parent = target.transform;
            }
            else
            {
                GameObject go = Pool.Get(fx, mHero.BottomFXPosition, Quaternion.identity);
                MoveEffect me = go.GetComponent<MoveEffect>();
                if (me != null)
                    me.mHeroAction = this;
                else
                    go.transform.parent = mHero.transform;
            }
        }
        else
            Debug.LogError(mHero.dynamicData.tplID + " 的AssaultTargets技能缺少FX");
        // The hit is timed from the moment the FX appears, not from the start of the attack.
        StartCoroutine(WaitForSuperAction(_hitDelay, ApplyEffect, target));
    }

    protected override IEnumerator _ApplyEffect(List<Hero> targets, int magnify)
    {
        targets.ForEach(delegate(Hero target) 
        {
            _UpDown(target);
        });
        // Waits waitTime plus two upTimes before hits land; upTime 30 and waitTime 20 give 0.2 +
        // 0.3 * 2 = 0.8.
        yield return StartCoroutine(WaitForSuperAction(_waitTime + _upTime * 2));
        yield return StartCoroutine(_ParentApplyEffect(targets, magnify));
    }

    private void _UpDown(Hero target)
    {
        Unreachable ur = target.AddEffect<Unreachable>();
        UpDown ud = target.AddEffect<UpDown>();
        ud.mHeroAction = this;
        // Each target gets its own Unreachable marker, which UpDown receives to manage.
        ud.Do(target.transform.position + upPos, _upTime, _waitTime, ur);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        fx = null;
    }
}
