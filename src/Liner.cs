/*
 * Moves an effect to a hero, applies the owning action's effect with the magnify value on arrival,
 * then recycles. The speed overload either homes in on the moving hero every frame (isTrack) or
 * flies a fixed path to the hero's launch position in distance/speed seconds. The time overload
 * flies to a given point in at least 0.1 s. Only the speed overload subscribes to the hero's die
 * event, which recycles the effect; _Dispose removes the handler.
 */
using UnityEngine;

public class Liner : MoveEffect
{
    public bool isLook = false;
    private Hero _dfser;
    /// <summary>
    /// 飞行速度
    /// </summary>
    private float _flySpeed;
    private Vector3 _targetPos;
    /// <summary>
    /// 飞行时间
    /// </summary>
    private float _flyTime;
    /// <summary>
    /// 已经过时间
    /// </summary>
    private float _passed;
    private Vector3 _homePostion;

    private bool _isTrack;

    private int _magnify = 100;

    public void MoveTo(Hero dfser, float speed, bool isTrack ,int magnify = 100)
    {
        _magnify = magnify;
        this._isTrack = isTrack;
        _dfser = dfser;
        _flySpeed = speed;
        if (!_isTrack)
        {
            _targetPos = dfser.FXPosition;
            float distance = Vector3.Distance(transform.position, _targetPos);
            _flyTime = distance / speed;
        }
        _passed = 0;
        _homePostion = transform.position;

        // Recycles the projectile if the target dies in flight.
        _dfser.die += _dfser_die;
        if (isLook)
        {
            transform.LookAt(dfser.FXPosition);
        }
    }

    void _dfser_die()
    {
         
        Pool.Recycle(gameObject);
    }
    protected override void _Dispose()
    {
        if (_dfser != null)
            _dfser.die -= _dfser_die;
        _dfser = null;

        base._Dispose();
    }

    public void MoveTo(Hero dfser, Vector3 target, float time ,int magnify = 100)
    {
        _magnify = magnify;
        this._isTrack = false;
        _dfser = dfser;
        _targetPos = target;
        // Clamping keeps _flyTime above zero, since _OnUpdate divides by it.
        _flyTime = Mathf.Max(0.1f, time);
        _passed = 0;
        _homePostion = transform.position;

    }
    protected override void _OnUpdate()
    {
        if (_isTrack)
        {
            if (isLook)
            {
                transform.LookAt(_dfser.FXPosition);
            }
            float distance = Vector3.Distance(transform.position, _dfser.FXPosition);
            float time = distance / _flySpeed;
            // Arrival counts once the remaining travel time is under one frame at
            // GameConfig.FRAME_RATE. For example, at 30 fps and speed 10 this means within 0.33
            // units.
            if (time * GameConfig.FRAME_RATE < 1)
            {
                mHeroAction.ApplyEffect(_dfser,_magnify);
                Pool.Recycle(gameObject);
            }
            else
            {
                // Moving deltaTime/time of the remaining distance is a step of speed*deltaTime
                // toward the hero's current position.
                transform.position = Vector3.Lerp(transform.position, _dfser.FXPosition, Time.deltaTime / time);
            }
        }
        else
        {
            _passed += Time.deltaTime ;
            if (_passed > _flyTime)
            {
                // A fixed-path flight hits _dfser on arrival even if the hero has left _targetPos.
                if (_dfser != null)
                {
                    mHeroAction.ApplyEffect(_dfser,_magnify);
                }
                Pool.Recycle(gameObject);
            }
            else
            {
                transform.position = Vector3.Lerp(_homePostion, _targetPos, Mathf.SmoothStep(0f, 1f, _passed / _flyTime));
            }
        }
    }
}
