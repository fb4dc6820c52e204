/*
 * Turns a hero into another skeleton for lifeTime. The current skeleton data asset is saved in
 * oldAnimation, PolymorphedAnimation is put in its place and the renderer is rebuilt. The state is
 * forced to Disabled, the animation is stopped and the current action quits. Same-actor instances
 * are replaced, but any earlier instance passes on its saved skeleton. On removal each instance
 * writes back oldAnimation and rebuilds the renderer; only the last one restores Ready and
 * attackTimeScale.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Polymorphed:StateEffect
{
    public GameObject fx;
    public float lifeTime;
    /// <summary>
    /// Set true in Start, so Change forces Disabled while the effect holds; cleared on expiry.
    /// </summary>
    private bool isActive = false;
    public SkeletonDataAsset oldAnimation;
    public SkeletonDataAsset PolymorphedAnimation;

    new protected void Start()
    {
        base.Start();

        var sameEffect = new List<Polymorphed>(GetComponents<Polymorphed>());
        SkeletonDataAsset inherited = null;
        foreach (var item in sameEffect)
        {
            if (item != this)
            {
                // An earlier instance has already put the sheep in, so its saved skeleton is the
                // hero's own.
                if (inherited == null)
                    inherited = item.oldAnimation;
                if (item.actor == actor)
                    Destroy(item);
            }
        }
        // With no earlier instance, the skeleton in place now is the hero's own.
        oldAnimation = inherited != null ? inherited : mAnimation.skeletonDataAsset;
        mHero.mAnimation.skeletonDataAsset = PolymorphedAnimation;
        ResetSkeletonRender(mHero.mAnimation);
        StartCoroutine(Wake());
        // Set after the coroutine starts but before Change, which returns its input unchanged
        // while isActive is false.
        isActive = true;
        mHero.state = Change(Hero.State.Disabled);
        mHero.mAnimation.timeScale = 0f;
        if (mHero.mAction != null)
            mHero.mAction.forceQuit = true;
    }

    /// <summary>
    /// Resets the atlas, then the data asset, then the renderer, so the renderer rebuilds from the
    /// asset that was just assigned.
    /// </summary>
    void ResetSkeletonRender(SkeletonAnimation mAnimation)
    {
        var skeletonRenderer = mAnimation as SkeletonRenderer;
        skeletonRenderer.skeletonDataAsset.atlasAsset.Reset();
        skeletonRenderer.skeletonDataAsset.Reset();
        skeletonRenderer.Reset();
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
        Debug.Log("羊结束");
        mHero.mAnimation.skeletonDataAsset = oldAnimation;
        ResetSkeletonRender(mHero.mAnimation);
        isActive = false;
        var sameEffect = new List<Polymorphed>(GetComponents<Polymorphed>());
        if (!sameEffect.Exists(s => s != this) && mHero.state != Hero.State.Dead)
        {
            mHero.state = Hero.State.Ready;
        }
        if (!sameEffect.Exists(s => s != this))
            mHero.mAnimation.timeScale = mHero.attackTimeScale;
        base.OnDestroy();
    }
}
