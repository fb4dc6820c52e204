/*
 * A hero action that plays its attack FX and, after fxDelay, optionally shakes the camera and
 * slides the hero along x. The attack coroutine calls _SuperActionPause and waits for the attack
 * animation. The FX callback and the slide run as separate coroutines.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Jump : HeroAction
{
	public int jumpDistance;
	private float _passedTime;
	public int fxDelay = 100;
	public int jumpDuration = 100;

    /// <summary>
    /// Distance, duration and delay are stored in hundredths: jumpDistance 300 moves 3 units, and
    /// jumpDuration 100 takes 1 second.
    /// </summary>
    private float _fxDelay
    {
        get
        {
            return this.fxDelay * 0.01f;
        }
    }

    private float _jumpDistance
    {
        get
        {
            return this.jumpDistance * 0.01f;
        }
    }

    private float _jumpDuration
    {
        get
        {
            return this.jumpDuration * 0.01f;
        }
    }

    protected override IEnumerator Attack(List<Hero> targets)
	{
        StartCoroutine(this.PlayAttackFX());
        StartCoroutine(
            this.WaitForSuperAction(
                this._fxDelay, 
                this._OnFX,
                targets,
                true
            )
        );

        this._SuperActionPause(targets);
        yield return base.StartCoroutine(this.WaitForSuperAction(this.mHero.SetAnimation(this.mHeroAnimation, false), true));
	}

    private void _OnFX(List<Hero> targets)
    {
        if (this._hasCameraShake)
        {
            CameraFX.Shake();
        }
        StartCoroutine(_Jump());
    }

    private IEnumerator _Jump()
    {
        this._passedTime = 0f;
        Vector3 homePos = this.mHero.transform.position;
        Vector3 targetPos = homePos;
        targetPos.x += this._jumpDistance;
        while (this._passedTime < this._jumpDuration)
        {
            this._passedTime += Time.deltaTime;
            // Lerp clamps the fraction, so the last frame lands exactly on the target even when
            // time overshoots.
            this.mHero.transform.position = Vector3.Lerp(homePos, targetPos, this._passedTime / this._jumpDuration);
            yield return null;
        }
    }
}
