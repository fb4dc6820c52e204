/*
 * Coroutine that plays the jump animation and moves the hero jumpDistance along x over the
 * animation's duration.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 上场就是跳一下
/// </summary>
public class JumpIn : HeroEffect
{
    public HeroAnimation jumpAnimation;
    public int jumpDistance;

    float _passedTime;

	public IEnumerator Jump()
    {
        var duration = mHero.SetAnimation(jumpAnimation, false);
        _passedTime = 0;
        var homePos = transform.position;
        var targetPos = homePos;
        targetPos.x += jumpDistance;
        while (_passedTime < duration)
        {
            _passedTime += Time.deltaTime;
            // Vector3.Lerp clamps t to 0..1, so the last frame lands exactly on targetPos even
            // when _passedTime overshoots; a zero duration skips the move.
            transform.position = Vector3.Lerp(homePos, targetPos, _passedTime / duration);
            yield return null;
        }
    }
}
