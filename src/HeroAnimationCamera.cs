/*
 * Shows a single hero's Spine animation for the hero detail screen. CreateAnimationHero takes a
 * pooled hero model under this object, and the play methods switch its animation track 0, falling
 * back to a looping Idle after one-shot clips. The first instance becomes a static singleton kept
 * across scene loads. The object starts inactive, so it must be activated before a hero can be
 * created.
 */
using UnityEngine;
using System.Collections.Generic;
/**
 * 描述  英雄详情界面的相机
 **/
using System;

public class HeroAnimationCamera:MonoBehaviour
{
    public GameObject heroCamera;
    protected GameObject _mHero;
    protected SkeletonAnimation _mHeroAnimation;
    private List<string> _animationName;
    private int _heroTplID;
    private string _animationPlayName;

    protected virtual GameObject _hero
    {
        get { return _mHero; }
        // Setting a new hero returns the previous model to the pool and drops the cached
        // animation, then scales the new one to 0.15 and starts Idle looping.
        set
        {
            if (_mHero != null)
            {
                Pool.Recycle(_mHero);
                _mHeroAnimation = null;
            }
            _mHero = value;
            if (_mHero != null)
            {
                _mHero.transform.localScale = Vector3.one * 0.15f;
                _heroAnimation.state.SetAnimation(0, HeroAnimation.Idle.ToString(), true);
            }
        }
    }

    protected SkeletonAnimation _heroAnimation
    {
        get
        {
            // The SkeletonAnimation is looked up in the hero's children once and cached until the
            // hero changes; with no hero it is null.
            if (_mHero != null)
            {
                if (_mHeroAnimation == null)
                {
                    _mHeroAnimation = _mHero.GetComponentInChildren<SkeletonAnimation>();
                }
                return _mHeroAnimation;
            }
            return null;
        }
    }

    private static HeroAnimationCamera _instance;

    public static HeroAnimationCamera Instance
    {
        get
        {
            return _instance;
        }
    }

    void Awake()
    {
        Init();
        _animationName = new List<string>();
        _animationName.Add(HeroAnimation.Idle.ToString());
        _animationName.Add(HeroAnimation.Attack.ToString());
        _animationName.Add(HeroAnimation.Walk.ToString());
        _animationName.Add(HeroAnimation.Spell1.ToString());
        _animationName.Add(HeroAnimation.Spell2.ToString());
        _animationName.Add(HeroAnimation.Spell3.ToString());
        gameObject.SetActive(false);
    }

    protected virtual void Init()
    {
        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(this);
        }
    }

    void OnDisable()
    {

    }

    /// <summary>
    /// Unlike the _hero setter, this destroys the model instead of returning it to the pool, and it
    /// resets the hero ID to 0.
    /// </summary>
    public void Dispose()
    {
        _mHeroAnimation = null;
        if (_mHero != null)
        {
            Destroy(_mHero);
        }
        _mHero = null;
        _heroTplID = 0;
    }

    void OnDestroy()
    {
        Dispose();
    }

    /**
    * 创建英雄
    */
    public void CreateAnimationHero(int tplId)
    {
        if (gameObject.activeSelf)
        {
            _heroTplID = tplId;
            _hero = Pool.Get(_heroTplID + "_animation", transform, "ANIMATION");
        }
    }

    /**
    * 播放随机动画
    */
    public float PlayRandAnimation()
    {
        // Only clips present in the current skeleton are candidates. Random.Range with int bounds
        // excludes the upper bound, so with three matches the index is 0, 1 or 2.
        List<string> animationNames = _animationName.FindAll((string name) =>
                {
                    return (_heroAnimation.skeleton.Data.FindAnimation(name) != null);
                });

        _animationPlayName = animationNames[UnityEngine.Random.Range(0, animationNames.Count)];
        
        // Walk loops and returns 0. Any other clip plays once with Idle queued to loop after it,
        // and the clip's duration in seconds is returned.
        if (_animationPlayName == HeroAnimation.Walk.ToString())
        {
            _heroAnimation.state.SetAnimation(0, _animationPlayName, true);
            return 0;
        }

        //设置播放Name()
        _heroAnimation.state.SetAnimation(0, _animationPlayName, false);
        _heroAnimation.state.AddAnimation(0, HeroAnimation.Idle.ToString(), true, 0);
        return _heroAnimation.skeleton.Data.FindAnimation(_animationPlayName).Duration;

    }

    public int GetCurrentHeroId()
    {
        return _heroTplID;
    }

    public void PlayAppointAnimation()
    {
        PlayAppointAnimation(HeroAnimation.Spell1.ToString(), false);
    }

  public void PlayAppointAnimation(string name,bool isLoop)
    {
        _heroAnimation.state.SetAnimation(0, name, isLoop);

        if (!isLoop)
        {
            _heroAnimation.state.AddAnimation(0, HeroAnimation.Idle.ToString(), true, 0);
        }
    }
}
