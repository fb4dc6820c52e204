/*
 * Throws the hero that carries this component along an arc to a target point, then lands it and
 * applies the action's effects. Shoot must be called first: it sets the flight parameters and,
 * through _Shoot, disables the flying hero and records the start and end points. Each update
 * advances the timer and positions the hero. Once the flight time passes, the hero is placed at
 * the target and set Ready, legal heroes in range take splash effects, the action's effect is
 * applied to the flying hero, and this component destroys itself.
 */
using UnityEngine;
using PureMVC.Patterns;

public class Ballistic : MoveEffect
{
    private float _rotationSpeed = -10;
    private float _flyHeight;
    private float _flyTime;
    private float _hitArea = -1;
    private float _minDistance;
    private Hero mAttacker;
    private Vector3 originPos;
    private Vector3 targetPos;
    private float distance;
    private float _time;
    private Hero _flyHero;
    private Unreachable _unreachable;
    protected override bool _isHeroObject
    {
        get
        {
            return true;
        }
    }
    protected override void _Init()
    {
        base._Init();
    }

    protected override void _OnUpdate()
    {
        _time += Time.deltaTime;
        if(_time > _flyTime)
        {
            _ReTransform();
            _HitArea();
            mHeroAction.ApplyEffect(_flyHero, true);
            Destroy(this);
            return;
        }
        float p = _time / _flyTime;
        // The arc height is max(distance, minDistance) times a lerp toward _flyHeight by sin(p·π),
        // so it peaks mid-flight: distance 4, minDistance 2 and flyHeight 0.5 at p = 0.5 lift the
        // hero 2 units.
        Vector3 pos = Vector3.Lerp(originPos, targetPos, p) + Vector3.up * Mathf.Max(distance, _minDistance) * Mathf.Lerp(0, _flyHeight, Mathf.Sin(p * Mathf.PI));
        transform.position = pos;
    }

    private void _HitArea()
    {
        // A negative radius, including the default -1, means no splash.
        if (_hitArea < 0)
        {
            return;
        }

        Hero.allHeros.ForEach(
            h => {
                if (h != _flyHero)
                {
                    if (mHeroAction.IsLegalAttack(h))
                    {
                        if (Mathf.Abs(h.transform.position.x - transform.position.x) < _hitArea)
                        {
                            mHeroAction.ApplyEffect(h);
                        }
                    }
                }
            }
        );
    }
    
    private void _ReTransform()
    {
        _flyHero.transform.position = targetPos;
        _flyHero.transform.rotation = Quaternion.identity;
        _flyHero.state = Hero.State.Ready;
    }

    protected override void _Dispose()
    {
        if (_unreachable != null)
        {
            Destroy(_unreachable);
            _unreachable = null;
        }
        base._Dispose();
    }
    
    public void Shoot(Hero attacker, Vector3 target, float flySpeed, float flyHeight, float rotationSpeed, float minDistance, float hitArea, Unreachable unreachable)
    {
        _minDistance = minDistance;
        _rotationSpeed = rotationSpeed;
        // Flight time is measured from the attacker's BottomFXPosition: 6 units at flySpeed 3 take
        // 2 seconds.
        _flyTime = Vector3.Distance(attacker.BottomFXPosition, target) / flySpeed;
        _flyHeight = flyHeight;
        _hitArea = hitArea;
        _unreachable = unreachable;
        _Shoot(attacker, target);
    }
    
    private void _Shoot(Hero attacker, Vector3 target)
    {
        _flyHero = GetComponent<Hero>();
        _flyHero.state = Hero.State.Disabled;
        _time = 0;
        mAttacker = attacker;
        originPos = transform.position;
        targetPos = target;
        distance = Vector3.Distance(targetPos, originPos);
    }
}
