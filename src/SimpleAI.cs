/*
 * Picks and fires a hero's actions each frame while ActionAI keeps it enabled. LateUpdate first
 * fires the super action when energy is full. Next, once per turn, it plays the unlocked preset
 * actions one per frame while the hero is on screen. Then it cycles through the unlocked normal
 * actions, and each one waits until the scaled timer, times 100, reaches a CD. A failed action
 * repeats its slot. A replaceable slot can be swapped for a replacement action, and silence or
 * senescence redirect the choice to the next usable action.
 */
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Patterns;
using System;

public class SimpleAI : ActionAI
{
    /// <summary>
    /// 防止float精度丢失导致计算异常判断
    /// </summary>
    const float EPSINON = 0.000000001f;
    /// <summary>
    /// 前置技能
    /// </summary>
    public List<HeroAction> preAction;
    /// <summary>
    /// This is the part of preAction whose lowestGrade is at or below the hero's grade. It is built
    /// once, on the first spawn.
    /// </summary>
    protected List<HeroAction> _unlockpreAction;
    protected int _preActionIndex;

    /// <summary>
    /// 平时技能
    /// </summary>
    public List<HeroAction> actionOrders;
    protected List<HeroAction> _unlockActionOrders;

    ActionAIExtension[] _actionAIExtension;

    /// <summary>
    /// Starting at 10 puts the timer at 1000 in CD units, so a first action whose CD is at most
    /// 1000 fires without waiting.
    /// </summary>
    private float _time = 10f;

    HeroAction _superAction;
    /// <summary>
    /// Caches the first action flagged isSuperAction. If there is none, Find returns null and the
    /// search runs again on every access.
    /// </summary>
    HeroAction superAction
    {
        get
        {
            if (_superAction == null)
            {
                _superAction = mHero.actions.Find(a => a.isSuperAction);
            }
            return _superAction;
        }
    }
    /// <summary>
    /// 当前技能组合中位于actionOrders中的哪个技能
    /// </summary>
    int _currentIndex;
    /// <summary>
    /// 判断最后一个动作的执行是否成功
    /// </summary>
    bool _isActionExcutedSuccess;

    /// <summary>
    /// 只针对相应英雄替换技能组合的情况
    /// 有的英雄有变身技能，变身后增加额外技能到技能栏来，
    /// 然后采用这个技能，这时候就不应当继续使用技能，应该继续采用那个替代额外技能
    /// 增长标识符，指明替代技能的正常播放
    /// </summary>
    bool _isReplace = false;

    /// <summary>
    /// 替代技能ID，等于替代技能播放完毕后重新回到正常播放逻辑
    /// </summary>
    int _oldIndex;


    public float time
    {
        get { return _time; }
        set { _time = value; }
    }


    Match _match;
    protected void Awake()
    {
        // base.Awake subscribes ActionAI's handlers and disables the component. The extra
        // subscriptions here use the same replay condition.
        base.Awake();
        _preActionIndex = 0;
        if (_dotaProxy != null && !_dotaProxy.isReplay)
        {
            _match = mHero.dotaMediator.match;
            mHero.spawned += mHero_spawned;
            _dotaProxy.onCurrentOrderOver += _dotaProxy_onCurrentOrderOver;
            HeroAction.afterAnyAttack += HeroAction_afterAnyAttack;
        }
    }

	/// <summary>
	/// Clearing the success flag makes the next LateUpdate pick slot 0 itself rather than slot 1.
	/// Resetting the timer to 10 gives that action its head start again.
	/// </summary>
	void _dotaProxy_onCurrentOrderOver ()
    {
        _currentIndex = 0;
        _isActionExcutedSuccess = false;
        _time = 10f;
    }

    void HeroAction_afterAnyAttack(Hero attacker, List<Hero> targets, HeroAction action)
	{
		// If the hero attacked but is no longer InAction, the action counts as failed, and the
		// next pass retries the same slot.
		if(attacker==mHero&&mHero.state!=Hero.State.InAction)
		{
			_isActionExcutedSuccess=false;
		}
	}

    void mHero_spawned(Hero hero)
    {
        // The unlocked lists are built only once, so later spawns keep them even if the grade has
        // changed. If no normal action is unlocked, the method returns before extensions are
        // collected. Otherwise the extensions are collected again on every spawn.
        if (_unlockActionOrders == null)
        {
            _unlockActionOrders = actionOrders.FindAll(a => a.lowestGrade <= mHero.grade);
            _unlockpreAction = preAction.FindAll(a => a.lowestGrade <= mHero.grade);
            if (_unlockActionOrders.Count <= 0)
            {
                JZLog.Log("英雄" + gameObject.name + "的SimpleAI中的actionOrders没有可用技能,英雄当前等阶" + mHero.grade);
                return;
            }

        }


        _actionAIExtension = GetComponents<ActionAIExtension>();
    }

    protected void OnDestroy()
    {
        if (_dotaProxy != null && !_dotaProxy.isReplay)
        {
            _match = null;
            mHero.spawned -= mHero_spawned;
            _dotaProxy.onCurrentOrderOver -= _dotaProxy_onCurrentOrderOver;
            HeroAction.afterAnyAttack -= HeroAction_afterAnyAttack;
        }
        base.OnDestroy();
    }


    private void LateUpdate()
    {
        if (_dotaProxy.isCurrentOrderOver)
        {
            return;
        }
        if (_match.ExistUnExcuteAction)
        {
            return;
        }

        // The super action takes priority over preset and normal actions and ends the frame.
        if (_CheckSuperAction())
        {
            superAction.Do();
            return;
        }
        #region  执行预制技能
        //执行预制技能
        //只允许执行前置技能，等前置技能全部执行完才开始技能组合
        if (mHero.state == Hero.State.InAction)
        {
            return;
        }
        // Preset actions play one per frame, and only while the hero's screen point lies inside
        // AspectUtility.screenRect. For two preset actions, one frame plays index 0, the next
        // plays index 1, and the index then equals 2, which clears isTurnStart. With no unlocked
        // preset actions, 0 equals 0 at once. Each preset play also sets _time back to 0, and the
        // normal-action wait below reads that timer.
        if (mHero.isTurnStart)
        {
            if (AspectUtility.screenRect.Contains(Camera.main.WorldToScreenPoint(transform.position)))
            {
                //依次执行
                if (_unlockpreAction.Count > 0)
                {
                    _ExcutePreAction(_preActionIndex);
                    _preActionIndex++;
                }
                if (_preActionIndex == _unlockpreAction.Count)//只为了播放1次预制技能
                {
                    mHero.isTurnStart = false;
                    _preActionIndex = 0;//重置预制技能
                }
            }
        }

        #endregion
       
        //被技能控制
        if (HeroAction.isAnyPausing)
        {
            return;
        }
        #region 执行正常技能
        if (_unlockActionOrders.Count < 1)
        {
            return;
        }
        // An attack time scale within EPSINON of zero counts as frozen, so the timer does not
        // advance and no normal action starts.
        if (mHero.attackTimeScale >= -EPSINON && mHero.attackTimeScale <= EPSINON)
        {
            return;
        }
        // The timer counts scaled seconds and is compared after multiplying by 100. At scale 1, a
        // CD of 250 therefore needs 2.5 seconds. The wait uses the CD of the action at
        // _currentIndex, which is the one last played.
        _time += Time.deltaTime * mHero.attackTimeScale;
        if (_time * 100 < _unlockActionOrders[_currentIndex].CD)
        {
            return;
        }
        if (mHero.state != Hero.State.Ready)
        {
            return;
        }
        //英雄不可控
        if (GetComponent<Unreachable>())
        {
            return;
        }

        #region 当前执行英雄技能为快速英雄的替代技能时的英雄技能位置重置

        // After a replacement action has played, the cycle goes back to the slot it replaced.
        if (_isReplace)
        {
            _currentIndex = _oldIndex;
            _isReplace = false;
        }
        #endregion
        // After a success the cycle moves to the next slot, and after a failure it repeats the
        // same one. With three actions and _currentIndex 2 after a success, 3 wraps to 0.
        int nextActionIndex = _currentIndex + 1;
        //尝试执行下一个技能，如果上一个技能失败则仍然执行上一个技能
        if (!_isActionExcutedSuccess)
        {
            nextActionIndex = _currentIndex;
        }	//顺序循环
        else if (_unlockActionOrders.Count <= nextActionIndex)
        {
            nextActionIndex = 0;
        }
        _isReplace = false;

        #region 添加对技能有变化时的逻辑		

        // If the chosen slot can be replaced and some entry has canReplaced set, that entry plays
        // instead, and _oldIndex remembers the slot. A FindIndex result of -1 keeps the slot.
        if (_unlockActionOrders[nextActionIndex].canBeReplaced)
        {
            _oldIndex = nextActionIndex;
            int tmpIndexResult = _GetReplaceActionIndex();
            if (tmpIndexResult >= 0)
            {
                nextActionIndex = tmpIndexResult;
                _isReplace = true;
            }
        }

        #endregion
        //检测当前技能能否被释放，以及后面是否还有可释放的技能
        nextActionIndex = _AdjustEnabledAction(nextActionIndex);
        // A result of -1 means no action is usable under the current effects. Nothing plays, and
        // the timer keeps growing.
        if (nextActionIndex >= 0)
        {
            _ExcuteAction(nextActionIndex);
        }
        #endregion
    }



    /// <summary>
    /// 获得下一个技能之前判断如果没有变化为9 则遍历技能组，如果其中有9的技能，则用此技能替代
    /// </summary>
    /// <returns></returns>
    int _GetReplaceActionIndex()
    {
        // Only the first matching entry is ever used as the replacement.
        int tmpResult = _unlockActionOrders.FindIndex(p => p.canReplaced == (true));
        return tmpResult;
    }

    bool _CheckSuperAction()
    {
        // The super action fires only if it exists, energy is full, the hero passes
        // CanDoSuperAction, and either the hero is not the player's own or the proxy is in auto
        // mode.
        return (superAction != null && mHero.energy >= mHero.maxEnergy && (!mHero.isRealMine || _dotaProxy.isAuto) && mHero.CanDoSuperAction());
    }

    void _ExcuteAction(int index)
    {
        _currentIndex = index;
        _time = 0;
        // Success is marked before Do runs; the afterAnyAttack handler may clear it again.
        _isActionExcutedSuccess = true;
        _unlockActionOrders[_currentIndex].Do();
    }

    /// <summary>
    /// This reads _preActionIndex rather than the parameter; the caller passes that same value.
    /// </summary>
    void _ExcutePreAction(int index)
    {
        Debug.Log("执行预制技能");
        _time = 0;
        _unlockpreAction[_preActionIndex].Do();

    }

    /// <summary>
    /// With neither silence nor senescence, the index is returned unchanged. Otherwise it searches
    /// from index to the end, then from 0 up to index. It looks for the first action that is not
    /// silenceable, when silenced, and that has magic Damage, under senescence. For example, when
    /// only silenced, with actions [silenceable, silenceable, not] and index 1, it returns 2. It
    /// returns -1 if no action qualifies.
    /// </summary>
    int _AdjustEnabledAction(int index)
    {
        bool isSilenced = mHero.ExistStateEffect(typeof(Silenced));
        bool isAging = mHero.ExistStateEffect(typeof(Senescence));
        if (!isSilenced && !isAging)
        {
            return index;
        }
        bool hasAnySkillAvaliable = false;
        bool hasMagicHealSkillAvaliable = false;
        for (int i = index; i < _unlockActionOrders.Count; i++)
        {
            Damage damageInfo = _unlockActionOrders[i].GetComponent<Damage>();
            hasAnySkillAvaliable = false;
            hasMagicHealSkillAvaliable = false;
            // The flags are reset for each action, so the returned action passes both checks.
            if (!isSilenced || !_unlockActionOrders[i].canBeSilended)
            {
                hasAnySkillAvaliable = true;
            }
            if (!isAging || (damageInfo != null && damageInfo.isMagic))
            {
                hasMagicHealSkillAvaliable = true;
            }
            if (hasAnySkillAvaliable && hasMagicHealSkillAvaliable)
            {
                return i;
            }
        }
        for (int i = 0; i < index; i++)
        {
            Damage damageInfo = _unlockActionOrders[i].GetComponent<Damage>();
            hasAnySkillAvaliable = false;
            hasMagicHealSkillAvaliable = false;
            if (!isSilenced || !_unlockActionOrders[i].canBeSilended)
            {
                hasAnySkillAvaliable = true;
            }
            if (!isAging || (damageInfo != null && damageInfo.isMagic))
            {
                hasMagicHealSkillAvaliable = true;
            }
            if (hasAnySkillAvaliable && hasMagicHealSkillAvaliable)
            {
                return i;
            }
        }
        return -1;
    }

    int _CheckDisableSilencedAction()
    {
        // Searches after the current slot, then wraps around through the current slot. It returns
        // the first action that cannot be silenced, or -1.
        for (int i = _currentIndex + 1; i < _unlockActionOrders.Count; i++)
        {
            if (!_unlockActionOrders[i].canBeSilended)
            {
                return i;
            }
        }
        for (int i = 0; i <= _currentIndex; i++)
        {
            if (!_unlockActionOrders[i].canBeSilended)
            {
                return i;
            }
        }
        return -1;
    }

    bool _CheckExtensionEquirement(HeroAction action)
    {
        bool test = true;
        // Combines every extension's CanExcute with AND; with an empty array the result is true.
        for (int e = 0; e < _actionAIExtension.Length; e++)
        {
            test = test && _actionAIExtension[e].CanExcute(action);
        }
        return test;
    }
}
