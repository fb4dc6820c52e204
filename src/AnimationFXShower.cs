/*
 * Shows or hides this game object according to the Spine animation that is playing. On each track
 * start it keeps the object active only when the current animation name matches an entry in
 * legalShow.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 动画特效显示(正在播放特定动画才显示的特效)
/// </summary>
public class AnimationFXShower : MonoBehaviour
{
    public SkeletonAnimation mAnimation;
    public List<HeroAnimation> legalShow;

    void Start()
    {
        // The handler stays attached while this object is inactive, which is what lets a later
        // animation start turn it back on.
        mAnimation.state.Start += state_Start;
    }
    void state_Start(Spine.AnimationState state, int trackIndex)
    {
        var show = legalShow.Exists(l => l.ToString() == mAnimation.AnimationName);
        if (show && !gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }
        else if (!show && gameObject.activeSelf)
        {
            gameObject.SetActive(false);
        }
    }
    void OnDestroy()
    {
        mAnimation.state.Start -= state_Start;
    }
}
