/*
 * Provides the shared behaviour for a hero's skill component: picking targets, running the skill's
 * timed coroutine, raising attack and pause events, and handing hits to the match. In live play,
 * Do only queues the action with the match. Replays and CoroutineDo enter DoWrapper, which sets
 * hero state, runs AttackWrapper and the subclass Attack, and then restores Ready. Hits pass
 * through ApplyEffect to the match, while ApplyEffect(List, int) starts _ApplyEffect, which
 * applies each HitEffect component. The static _allHeroActions list carries every action's running
 * and pausing flags, which WaitForSuperAction reads to freeze other actions' timers while a super
 * action pauses.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using JZWLEngine.Managers;

public abstract class HeroAction : MonoBehaviour
{
    public HeroAnimation mHeroAnimation;
    public SkillPos skillPos;
    public bool isSuperAction;
    public bool hightlightTarget;
    public bool canCancelOther;//是否能取消掉当前其它动作
    public bool canBeCanceled;//是否可被其它动作取消
    public bool canBeSilended;//是否可被沉默
    public bool canBeReplaced;//是否可被替换成其它技能
    public bool canReplaced;//是否可以替换其它技能
    public GameObject attackFX;
    public int attackFXDelay = 0;//播放AttackFX的延迟（游戏帧=标准帧/100） 
    public AudioClip attackSFX;
    public string sAttackSFX;
    public int attackSFXDelay = 0;//播放AttackSFX的延迟（游戏帧=标准帧/100） 
    public GameObject hitFX;
    protected bool _hasCameraShake = false;
    [System.NonSerialized]
    public List<HitEffect> mHitEffects;
    public bool canPreferredSameHero = false;
    public bool isCastMode;
    public delegate void HeroActionDetailedEventHandler(Hero attacker, List<Hero> targets, HeroAction action);
    public delegate void HeroActionEventHandler();
    /// <summary>
    /// Static events fire for every action, while instance events fire only for this one;
    /// AttackWrapper raises the instance, any and super-only events in that order.
    /// </summary>
    public static event HeroActionDetailedEventHandler beforeAnyAttack;
    public event HeroActionDetailedEventHandler beforeAttack;
    public static event HeroActionDetailedEventHandler afterAnyAttack;
    public event HeroActionDetailedEventHandler afterAttack;
	public static event HeroActionDetailedEventHandler beforeAnySuperAttack;
	public static event HeroActionDetailedEventHandler afterAnySuperAttack;

    /// <summary>
    /// _isRunning is true only while AttackWrapper is inside Attack, and _isPausing only while
    /// _PreparePause holds the enlarged pause.
    /// </summary>
    private bool _isRunning = false;
    private bool _isPausing = false;
    /// <summary>
    /// superScale multiplies the animation transform during the pause; pauseWait uses the same 0.01
    /// scaling as the other delays, so 100 gives 1.0.
    /// </summary>
    public float superScale = 1.3f;
    public int pauseWait = 100;
    private float _pauseWait { get { return pauseWait * 0.01f; } }
    public int lowestGrade = 1;
    public float mAnimationDuration
    {
        // Looks up the skeleton animation whose name matches the HeroAnimation enum name.
        get { return mAnimation.skeleton.Data.FindAnimation(mHeroAnimation.ToString()).Duration; }
    }
    [System.NonSerialized]
    public Hero mHero;
    protected ActionTarget mActionTarget;
    private string actionFX = string.Empty;
    private TargetAI _targetAI;
    private float _attackFXDelay { get { return attackFXDelay * 0.01f; } }
    private float _attackSFXDelay { get { return attackSFXDelay * 0.01f; } }
    /// <summary>
    /// Set when the hero dies or another action starts on this hero. Cancellable WaitForSuperAction
    /// waits end early and skip their callbacks when it is set. DoWrapper clears it at the start of
    /// each run.
    /// </summary>
    [System.NonSerialized]
    public bool forceQuit = false;
	
public bool isRunning 
		{
			get { return _isRunning; }
		}
		
public bool isPausing
		{
			get { return _isPausing; }
		}
/// <summary>
/// True while any registered action is inside its Attack.
/// </summary>
public static bool isAnyRunning 
        { 
            get 
		{
			return _allHeroActions.Exists( 
				delegate( HeroAction p )
				{
							return p.isRunning;
				} );
		}				
	}

    /// <summary>
    /// True while any registered action holds a pause; WaitForSuperAction stops counting for most
    /// actions while it is set.
    /// </summary>
    public static bool isAnyPausing
    {
        get
		{
			return _allHeroActions.Exists( 
				delegate( HeroAction p )
				{
							return p.isPausing;
				} );
		}
	}

    /// <summary>
    /// True when an action of a hero on a different realTeamID is pausing; _PreparePause waits on
    /// it so a pause does not start during the opposing team's pause.
    /// </summary>
    public bool isOppPausing
    {
        get
		{
			return _allHeroActions.Exists( 
				delegate( HeroAction p )
				{
							return p.mHero.realTeamID != mHero.realTeamID && p.isPausing;
				} );
		}
	}

	/// <summary>
	/// Every action is added in Awake and removed in OnDestroy.
	/// </summary>
	protected static List<HeroAction> _allHeroActions = new List<HeroAction>();
    public int levelIndex
    {
        get
        {
            // Skill_1 to Skill_4 index skillLvs, which holds 1-based levels. None, or an index
            // past the array, gives 0; skillLvs {3, 1} with Skill_1 gives 2.
            int skillPos = (int)this.skillPos;
            if (skillPos == -1)
                return 0;
            return mHero.dynamicData.skillLvs.Length <= skillPos ? 0 : mHero.dynamicData.skillLvs[skillPos] - 1;
		}
	}
	public int CD = 200;
	
	public int maxPreferredCount = 1;
    public ActionTarget actionTarget
    {
        get { return mActionTarget; }
    }
public TargetAI mTargetAI
{
    get 
    {
        // The TargetAI is fetched on first use and cached.
        if (_targetAI == null)
            _targetAI = GetComponent<TargetAI>();
        return _targetAI;
    }
}
	
	protected SkeletonAnimation mAnimation
	{
		get { return mHero.mAnimation; }
	}
	protected void Awake()
	{
		// Requires a Hero on the parent transform. The action registers itself, builds its hit
		// effect list, and subscribes so the list tracks effect changes and death raises
		// forceQuit; OnDestroy undoes each step.
		_allHeroActions.Add(this);
        mHero = transform.parent.GetComponent<Hero>();
        mActionTarget = GetComponent<ActionTarget>();
        _ResetHitEffects();
        mHero.effectChange += _ResetHitEffects;
        mHero.die += mHero_die;
    }

    void mHero_die()
    {
        forceQuit = true;
    }
    protected void Start()
    {
    }

    protected virtual void OnDestroy()
    {
        mHero.die -= mHero_die;
		_allHeroActions.Remove(this);
        mHero.effectChange -= _ResetHitEffects;
        Destroy(mActionTarget);
        mActionTarget = null;
        // Each HitEffect component is destroyed and its slot nulled, and the nulled slots are then
        // removed, leaving the list empty.
        for (int i = 0; i < mHitEffects.Count; i++)
        {
            Destroy(mHitEffects[i]);
            mHitEffects[i] = null;
        }
        mHitEffects.RemoveAll(delegate(HitEffect item)
		{
            return item == null;
        });
        attackFX = null;
        hitFX = null;
    }

    public IEnumerator CoroutineDo()
    {
        // Runs at once without the match queue; unlike Do, it neither rejects a Dead hero nor
        // returns during replay.
        if (mHero.state != Hero.State.Exiled && mHero.state != Hero.State.Disabled)
        {
            // In cast mode the count is random: maxPreferredCount 3 calls mHero.Random(1, 4), and
            // Mathf.Max keeps the upper bound at 2 or more when maxPreferredCount is 0 or 1.
            int count = isCastMode ? mHero.Random(1, Mathf.Max(2, maxPreferredCount + 1)) : maxPreferredCount;
            List<Hero> targets = mTargetAI.GetPreferredTargets(count, canPreferredSameHero);
            if (targets.Count > 0)
                yield return StartCoroutine(DoWrapper(targets));
        }
    }

    public void Do()
    {
        // Replays start actions through the replay-only Do(List) overload, so live target
        // selection is skipped here.
        if (mHero.dotaProxy.isReplay)
            return;

        if (mHero.state != Hero.State.Exiled && mHero.state != Hero.State.Disabled && mHero.state != Hero.State.Dead)
        {
            int count = isCastMode ? mHero.Random(1, Mathf.Max(2, maxPreferredCount + 1)) : maxPreferredCount;
            List<Hero> targets = mTargetAI.GetPreferredTargets(count, canPreferredSameHero);
            if (targets.Count > 0)
                mHero.dotaMediator.match.PushAction(this, targets, mHero.randomIndex);
        }
    }

    /// <summary>
    /// 仅用于重播
    /// </summary>
    /// <param name="targets"></param>
    public void Do(List<Hero> targets)
    {
        StartCoroutine(DoWrapper(targets));
    }

    protected IEnumerator DoWrapper(List<Hero> targets)
    {
        // In the tutorial, a super action of the player's hero shows a prompt and then waits as
        // long as timeScale stays near zero.
        if (mHero.dotaProxy.type == DotaType.Toturial && isSuperAction && mHero.isMine)
        {
            PureMVC.Patterns.Facade.Instance.SendNotification("SHOW_TOTURIAL", ToturialType.Learn_fight);
            while (Time.timeScale < 0.0001f)
                yield return null;
        }

        // A super action spends all energy, and any action already held in mHero.mAction is told
        // to quit so its waits end early.
        if (isSuperAction)
            mHero.energy = 0;
        if (mHero.mAction != null)
            mHero.mAction.forceQuit = true;

        mHero.state = Hero.State.InAction;
        forceQuit = false;
        if (targets.Count > 0)
        {
            // Turns the hero when the first target lies on the other side; an equal x leaves
            // facing unchanged.
            if (targets[0].transform.position.x > mHero.transform.position.x && !mHero.isFacingRight)
                mHero.TurnFace(true);
            else if (targets[0].transform.position.x < mHero.transform.position.x && mHero.isFacingRight)
                mHero.TurnFace(true);
        }

        yield return StartCoroutine(AttackWrapper(targets));

        // The multi-cast text is shown only when the run was not cancelled.
        if (!forceQuit && isCastMode && targets.Count > 1)
            FloatText.Show(mHero, FloatTextType.Good, OTManager.Get("floating_text_multi_cast", targets.Count.ToString()), false);
        if (mHero.mAnimation.AnimationName == HeroAnimation.Behit.ToString())
            mHero.audio.Stop();
        // While the hero plays its hit animation, the state reset waits; the state returns to
        // Ready only if it is still InAction and no other action has taken mAction.
        while (mHero.mAnimation.AnimationName == HeroAnimation.Behit.ToString())
            yield return null;
        if (mHero.state == Hero.State.InAction && mHero.mAction == null)
            mHero.state = Hero.State.Ready;
    }

    protected IEnumerator AttackWrapper(List<Hero> targets)
    {
        // Before-events fire with _isRunning already true; after-events fire once it is cleared
        // and the action FX is recycled.
        _isRunning = true;
        if (beforeAttack != null)
            beforeAttack(mHero, targets, this);
        if (beforeAnyAttack != null)
            beforeAnyAttack(mHero, targets, this);
        if (beforeAnySuperAttack != null && isSuperAction)
            beforeAnySuperAttack(mHero, targets, this);

        GameObject afx = mHero.AddHeroFX(actionFX, EffectPos.Center);
        yield return StartCoroutine(Attack(targets));
        Pool.Recycle(afx);

        _isRunning = false;
        if (afterAttack != null)
            afterAttack(mHero, targets, this);
        if (afterAnyAttack != null)
            afterAnyAttack(mHero, targets, this);
		if(afterAnySuperAttack != null && isSuperAction)
			afterAnySuperAttack(mHero, targets, this);

    }
public static event HeroActionDetailedEventHandler beforeAnyPause;

    public static event HeroActionDetailedEventHandler afterAnyPause;

    IEnumerator _PreparePause(List<Hero> targets)
    {
        // Waits until no opposing action is pausing, so pauses from the two teams take turns.
        while (isOppPausing)
            yield return null;
        _isPausing = true;
        if (beforeAnyPause != null)
            beforeAnyPause(mHero, targets, this);

        mHero.dotaMediator.scene.mask.gameObject.SetActive(true);
        Vector3 scale = mHero.mAnimation.transform.localScale;
        // The caster's animation is enlarged by superScale for pauseWait and then restored to the
        // saved scale.
        mHero.mAnimation.transform.localScale *= superScale;
        yield return StartCoroutine(WaitForSuperAction(_pauseWait));
        mHero.mAnimation.transform.localScale = scale;
        _isPausing = false;
        // The mask is hidden only if no other action is still pausing, since another pause may
        // have begun meanwhile.
        if (!isAnyPausing)
            mHero.dotaMediator.scene.mask.gameObject.SetActive(false);

        if (afterAnyPause != null)
            afterAnyPause(mHero, targets, this);
    }

    protected void _SuperActionPause(List<Hero> targets)
    {
        if (isSuperAction)
        {
            // Only super actions pause, and only for heroes with isRealMine, unless
            // oppCanPauseMyTeam allows it; the pause runs alongside Attack rather than blocking
            // it.
            if (mHero.isRealMine || mHero.dotaProxy.oppCanPauseMyTeam)
                StartCoroutine(_PreparePause(targets));
        }
    }

    protected IEnumerator PlayAttackFX()
    {
        // The smaller delay is waited first, and the larger one waits only the difference.
        // attackFXDelay 30 and attackSFXDelay 10 wait 0.1, play the sound, wait 0.2, then add the
        // FX. Equal delays wait once and play both.
        if (attackFXDelay > attackSFXDelay)
        {
            yield return StartCoroutine(WaitForSuperAction(_attackSFXDelay));
            if (!forceQuit)
                _PlayeAttackSFX();
            yield return StartCoroutine(WaitForSuperAction(_attackFXDelay - _attackSFXDelay));
            if (!forceQuit)
                mHero.AddHeroFX(attackFX, EffectPos.Bottom);
        }
        else if (attackFXDelay < attackSFXDelay)
        {
            yield return StartCoroutine(WaitForSuperAction(_attackFXDelay));
            if (!forceQuit)
                mHero.AddHeroFX(attackFX, EffectPos.Bottom);
            yield return StartCoroutine(WaitForSuperAction(_attackSFXDelay - _attackFXDelay));
            if (!forceQuit)
                _PlayeAttackSFX();
        }
        else
        {
            yield return StartCoroutine(WaitForSuperAction(_attackSFXDelay));
            if (!forceQuit)
                _PlayeAttackSFX();
            if (!forceQuit)
                mHero.AddHeroFX(attackFX, EffectPos.Bottom);
        }
    }

    protected void _PlayeAttackSFX()
    {
        // A direct AudioClip takes priority over the named clip; with neither set, nothing plays.
        if (attackSFX != null)
            mHero.audio.PlayOneShot(attackSFX);
        else if (!string.IsNullOrEmpty(sAttackSFX))
            Audio.PlayClip(sAttackSFX);
    }

    public Hero ConfirmTarget(Hero target)
    {
        // Replays take the target recorded in live play. Live play swaps a dead target for a fresh
        // preferred one and records the choice, so the replay sees the same hero.
        if (mHero.dotaProxy.isReplay)
            target = mHero.dotaMediator.match.PopConfirmTarget(mHero);
        else
        {
            if (target.state == Hero.State.Dead)
                target = mTargetAI.GetPreferredTarget();
            mHero.dotaMediator.match.PushConfirmTarget(mHero, target);
        }
        return target;
    }

    public void ApplyEffect(Hero target)
    {
        ApplyEffect(target, 100, false);
    }

    public void ApplyEffect(Hero target, bool isForce)
    {
        ApplyEffect(target, 100, isForce);
    }

    public void ApplyEffect(Hero target, int magnify)
    {
        ApplyEffect(target, magnify, false);
    }

    public void ApplyEffect(Hero target, int magnify, bool isForce)
    {
        // Nothing is applied once the current order is over or during replay; the shorter
        // overloads pass a magnify of 100.
        if (mHero.dotaProxy.isCurrentOrderOver)
            return;

        if (mHero.dotaProxy.isReplay)
            return;

        target.AddHeroFX(hitFX, EffectPos.Center);
        List<Hero> results;
        // isForce sends only the given target; otherwise the ActionTarget expands it, for example
        // into repeated copies of the target or into all heroes its check accepts.
        if (isForce)
        {
            results = new List<Hero>();
            results.Add(target);
            mHero.dotaMediator.match.PushEffects(this, results, magnify, mHero.randomIndex);
        }
        else
        {
            results = mActionTarget.GetCollaterals(target);
            mHero.dotaMediator.match.PushEffects(this, results, magnify, mHero.randomIndex);
        }
    }

    public void ApplyEffect(List<Hero> targets, int magnify)
    {
        StartCoroutine(_ApplyEffect(targets, magnify));
    }

    protected virtual IEnumerator _ApplyEffect(List<Hero> targets, int magnify)
    {
        // Targets are hit one at a time with mHitInterval between them. That wait passes
        // canForceQuit false, so the caster's death does not stop the remaining hits, but the loop
        // stops once the current order is over.
        if(actionTarget is MultiCastTarget && targets.Count > 1)
            FloatText.Show(mHero, FloatTextType.Good, OTManager.Get("floating_text_multi_cast", targets.Count.ToString()), false);
        foreach (Hero target in targets)
        {
            if (mHero.dotaProxy.isCurrentOrderOver)
                break;
            _ApplySingleEffect(mHero, target, magnify);
            yield return StartCoroutine(WaitForSuperAction(mActionTarget.mHitInterval, false));
        }
        yield return null;
    }

    protected IEnumerator _ParentApplyEffect(List<Hero> targets, int magnify)
    {
        // Repeats the base _ApplyEffect loop so that overrides such as AssaultTargets can still
        // run it after their own steps.
        if(actionTarget is MultiCastTarget && targets.Count > 1)
            FloatText.Show(mHero, FloatTextType.Good, OTManager.Get("floating_text_multi_cast",targets.Count.ToString()), false);
        foreach (Hero target in targets)
        {
            if (mHero.dotaProxy.isCurrentOrderOver)
                break;
            _ApplySingleEffect(mHero, target, magnify);
            yield return StartCoroutine(WaitForSuperAction(mActionTarget.mHitInterval, false));
        }
        yield return null;
    }

    protected virtual void _ApplySingleEffect(Hero attacker, Hero target, int discount)
    {
        // Applies every HitEffect whose IsApplicable accepts the pair; discount carries the
        // caller's magnify value.
        foreach (HitEffect e in mHitEffects)
        {
            if (e.IsApplicable(attacker, target))
                e.Apply(attacker, target, discount);
        }
    }

    private bool IsBasicLegal(Hero target)
    {
        if (target == null)
            return false;
        if (mHero.state == Hero.State.Disabled)
            return false;
        return true;
    }

    public bool IsLegalAttack(Hero target)
    {
        // A target is legal only if every check passes. It must pass the basic check, then either
        // the legal AI or the ActionTarget's rule. At least one HitEffect must apply to it, and no
        // TargetEffect on the target may refuse this hero. An empty hit effect list makes every
        // target illegal.
        if (!IsBasicLegal(target))
            return false;

        if (mTargetAI.useLegalAI && !mTargetAI.legalAI.IsLegal(mHero, target))
            return false;

        if (!mTargetAI.useLegalAI && !mActionTarget.IsLegalTarget(target))
            return false;

        if (mHitEffects.Count == 0)
            return false;

        bool hit = false;
        foreach (HitEffect h in mHitEffects)
        {
            if (h.IsApplicable(mHero, target))
            {
                hit = true;
                break;
            }
        }
        if (!hit)
            return false;

        List<TargetEffect> lt = new List<TargetEffect>(target.GetComponents<TargetEffect>());
        foreach (TargetEffect t in lt)
        {
            if (!t.IsLegalAttacker(mHero))
                return false;
        }
        return true;
    }

    public bool HasLegalTarget()
    {
        return GetAllLegalTargets().Count > 0;
    }

    public virtual List<Hero> GetAllLegalTargets()
    {
        // Runs every hero in Hero.allHeros through IsLegalAttack; HasLegalTarget only checks that
        // this list is non-empty.
        return Hero.allHeros.FindAll(delegate(Hero p)
        {
            return IsLegalAttack(p);
        });
    }

    protected void _ResetHitEffects()
    {
        // Rebuilds the list from the components currently on this object.
        mHitEffects = new List<HitEffect>(GetComponents<HitEffect>());
    }

    protected IEnumerator WaitForSuperAction(float delay)
    {
        return WaitForSuperAction(delay, true);
    }

    protected IEnumerator WaitForSuperAction(float delay, bool canForceQuit)
    {
        // Counts scaled frames: each frame adds Time.timeScale times the animation timeScale, but
        // only while nothing is pausing or while this super action has no opposing pause.
        int delayFrame = Mathf.CeilToInt(delay * GameConfig.FRAME_RATE);
        float delta = 0; 
        while (true)
        {
            yield return null;
            if (forceQuit && canForceQuit)
                yield break;
            // A pausing super action keeps counting while other actions freeze.
            if (!isAnyPausing || (isSuperAction && !isOppPausing))
            {
                delta += 1 * Time.timeScale * mAnimation.timeScale;
                // The wait ends once the count exceeds delay * FRAME_RATE; with both scales at 1
                // it ends one frame after that many frames, and a delay of 0 still waits one
                // frame.
                if (delta > delay * GameConfig.FRAME_RATE)
                    yield break;
            }
        }
    }

    protected IEnumerator WaitForSuperAction(float delay, System.Action<Hero> action, Hero hero)
    {
        return WaitForSuperAction(delay, action, hero, true);
    }

    protected IEnumerator WaitForSuperAction(float delay, System.Action<Hero> action, Hero hero, bool canForceQuit)
    {
        yield return StartCoroutine(WaitForSuperAction(delay, canForceQuit));
        // The callback runs after the wait unless the wait was cancellable and forceQuit was set;
        // with canForceQuit false, it always runs.
        if (!canForceQuit || !forceQuit)
            action(hero);
    }

    protected IEnumerator WaitForSuperAction(float delay, System.Action<List<Hero>> action, List<Hero> heroes)
    {
        return WaitForSuperAction(delay, action, heroes, true);
    }

    protected IEnumerator WaitForSuperAction(float delay, System.Action<List<Hero>> action, List<Hero> heroes, bool canForceQuit)
    {

        yield return StartCoroutine(WaitForSuperAction(delay, canForceQuit));
        if (!canForceQuit || !forceQuit)
            action(heroes);
    }

    protected IEnumerator WaitForSuperAction(float delay, System.Action action)
    {
        return WaitForSuperAction(delay, action, true);
    }

    protected IEnumerator WaitForSuperAction(float delay, System.Action action, bool canForceQuit)
    {
        yield return StartCoroutine(WaitForSuperAction(delay, canForceQuit));
        if (!canForceQuit || !forceQuit)
            action();
    }

    protected abstract IEnumerator Attack(List<Hero> targets);

    /// <summary>
    /// The values index skillLvs in levelIndex, and None makes levelIndex 0.
    /// </summary>
    public enum SkillPos
    {
        None = -1,
        Skill_1 = 0,
        Skill_2 = 1,
        Skill_3 = 2,
        Skill_4 = 3
    }
}
