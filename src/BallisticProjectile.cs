/*
 * Flies a pooled projectile along an arc from its spawn point to a target, applies the owning
 * HeroAction's effect on landing, then recycles itself. A Shoot overload sets the start point, end
 * point, flight time and extra height. _OnUpdate then moves a normalized time from 0 to 1 and
 * places the object on a straight-line interpolation raised by a sine-shaped height term.
 * _ApplyHit picks who is hit: the given target directly for the position overload, or a bounds
 * check around the landing point for the hero overload.
 */
using System;
using UnityEngine;

public class BallisticProjectile : MoveEffect
{
    public MotionType motionType = MotionType.lookForward;
    public int flySpeed = 300;
    public int flyHeight = 15;
    public int minDistance = 100;
    public float rotationSpeed = -10;

    private float _flyHeight;
    private float _flyTime;
    private float _minDistance;

    private Hero mAttacker;
    private Hero mTarget;
    private Vector3 originPos;
    private Vector3 targetPos;
    private float distance;
    private float time;

    private bool _fixTarget;

    protected override void _Init()
    {
        time = 0f;
        // Default flight time is 100/flySpeed seconds, so 300 gives about 0.33 s; either Shoot
        // overload replaces it with a value based on distance.
        _flyTime = 100f / flySpeed;
        // Inspector values are in hundredths, so flyHeight 15 becomes 0.15, a height factor that
        // is later multiplied by the shot distance.
        _flyHeight = flyHeight * 0.01f;
        _minDistance = minDistance * 0.01f;
        base._Init();
    }

    protected override void _Dispose()
    {
        mAttacker = null;
        mTarget = null;
        base._Dispose();
    }

    protected override void _OnUpdate()
    {
        // Dividing frame time by the total flight time makes time reach 1 after exactly _flyTime
        // seconds.
        time += Time.deltaTime / _flyTime;
        if (time > 1)
        {
            // 落地


            _ApplyHit();

            // 自己回收
            Pool.Recycle(gameObject);
            return;
        }
        else
        {
            // Arc height is max(distance, _minDistance) * _flyHeight * sin(pi*time), peaking at
            // time 0.5. Example: distance 4 and _flyHeight 0.15 give a peak 0.6 units above the
            // midpoint, while short shots use _minDistance (1 by default) so they still arc.
            Vector3 pos = Vector3.Lerp(originPos, targetPos, time) + Vector3.up * Mathf.Max(distance, _minDistance) * Mathf.Lerp(0, _flyHeight, Mathf.Sin(time * Mathf.PI));

            if (motionType == MotionType.lookForward)
            {
                // Looking at the next point before moving there makes the forward axis follow the
                // direction of travel.
                transform.LookAt(pos);
            }
            else if (motionType == MotionType.Rotate)
            {
                this.transform.Rotate(Vector3.forward, rotationSpeed * Time.deltaTime);
            }

            transform.position = pos;
        }
    }

    private void _ApplyHit()
    {
        if (_fixTarget)
        {
            // Hero-aimed shots hit the target only if the projectile ends inside its collider
            // bounds. Otherwise the first legal hero whose bounds hold the landing point takes the
            // hit, and if there is none, nothing is hit.
            if (mTarget.collider.bounds.Contains(transform.position))
            {
                mHeroAction.ApplyEffect(mTarget);
            }
            else
            {
                Hero h = Hero.allHeros.Find(delegate(Hero x)
                {
                    return mHeroAction.IsLegalAttack(x) && x.collider.bounds.Contains(transform.position);
                });
                if (h != null)
                {
                    mHeroAction.ApplyEffect(h);
                }
            }
        }
        else
        {
            mHeroAction.ApplyEffect(mTarget);
        }
    }
        
    public void Shoot(Hero attacker, Hero target,Vector3 tgtPos, int timeOffset, int heightOffset)
    {
        // Flight time grows with distance from the attacker's FXPosition, so 6 units at flySpeed
        // 300 take 2 s. timeOffset is added as whole seconds.
        _flyTime = Vector3.Distance(attacker.FXPosition, tgtPos) * 100 / flySpeed + timeOffset;
        // This adds to the current _flyHeight, so repeated Shoot calls without _Init in between
        // pile up extra height.
        _flyHeight += heightOffset * 0.01f;
        _fixTarget = false;
        time = 0f;

        mAttacker = attacker;
        mTarget = target;
        originPos = transform.position;

        targetPos = tgtPos;
        distance = Vector3.Distance(targetPos, originPos);
        // Only this overload sets enabled here.
        enabled = true;
    }
    public void Shoot(Hero attacker, Hero target, int timeOffset, int heightOffset)
    {
        _flyTime = Vector3.Distance(attacker.FXPosition, target.FXPosition) * 100 / flySpeed + timeOffset;
        _flyHeight += heightOffset * 0.01f;
        _fixTarget = true;
        time = 0f;

        mAttacker = attacker;
        mTarget = target;
        originPos = transform.position;

        // The target position is taken once, so the arc ends where the target stood at launch even
        // if it moves.
        targetPos = mTarget.FXPosition;
        distance = Vector3.Distance(targetPos, originPos);
    }

    public enum MotionType
    {
        lookForward ,
        Rotate 
    }
}
