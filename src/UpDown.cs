/*
 * Lifts the object along a parabola to the target height, holds it there for wait seconds, then
 * drops it back. After up*2+wait seconds it restores the home position and removes itself. Do
 * checks up, works out the height difference and acceleration, and stores an Unreachable that
 * _Dispose destroys. If isFloat is set, a Floating component is added during the hold and removed
 * when the descent starts.
 */
using UnityEngine;

/// <summary>
/// 上下浮动,不可移动
/// </summary>
public class UpDown : MoveEffect
{
    protected override bool _isHeroObject
    {
        get
        {
            return true;
        }
    }

    /// <summary>
    /// 飞行到达的位置
    /// </summary>
    private Vector3 _target;

    /// <summary>
    /// 飞行时间
    /// </summary>
    private float _time;

    /// <summary>
    /// 飞到最高点的时间
    /// </summary>
    private float _up;

    /// <summary>
    /// 空中静止则时间
    /// </summary>
    private float _wait;

    private bool _isItStarted;

    /// <summary>
    /// 已经过时间
    /// </summary>
    private float _passed;

    private Vector3 _homePostion;

    private Unreachable _unreachable;

    private bool _isFloat;
    private Floating _floating;

    float h; //高度差
    float a; //加速度
    Vector3 pos;

    public void Do(Vector3 target, float up, float wait, Unreachable unreachable ,bool isFloat = false)
    {
        // A near-zero up would make the acceleration unbounded, so the component logs an error and
        // removes itself.
        if(up < 0.0001f)
        {
            Debug.LogError("错误：up时间不能为0");
            Destroy(this);
            return;
        }
        this._target = target;
        // Total time is a rise of up seconds, the hold, and a fall of up seconds.
        this._time = up * 2 + wait;
        _up = up;
        this._wait = wait;
        this._isFloat = isFloat;

        _isItStarted = true;

        _passed = 0;
        _homePostion = transform.position;

        h = _target.y - _homePostion.y;
        // a = h/up^2. The formulas below use -a*(dt)^2+h, which gives y=0 at the start and
        // end; this is relative to home.
        a = h / Mathf.Pow(_up, 2f);
        // pos keeps the starting x and z, so only y follows the arc, and the target's x and z are
        // not used.
        pos = transform.position;

        _unreachable = unreachable;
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

    protected override void _OnUpdate()
    {
        if (_isItStarted)
        {
            _passed += Time.deltaTime ;
            if (_passed > _time)
            {
                // Snapping to the exact home position removes the drift left by per-frame steps.
                transform.position = _homePostion;
                _isItStarted = false;
                Destroy(this);
            }
            else if (_passed > _wait + _up)
            {
                if (_floating != null)
                {
                    Destroy(_floating);
                    _floating = null;
                }

                // During the descent, y starts at home + h and reaches home when _passed equals
                // _time.
                pos.y = _homePostion.y - a * Mathf.Pow(_passed - _wait - _up, 2f) + h;
                transform.position = pos;
            }
            else if (_passed < _up)
            {
                pos.y = _homePostion.y - a * Mathf.Pow(_passed - _up, 2f) + h;
                transform.position = pos;
            }
            else
            {
                // This is the hold phase, between up and up + wait; the position is not set, so
                // the object stays where the rise left it.
                if (_isFloat && _floating == null)
                {
                    _floating = gameObject.AddComponent<Floating>();
                }
            }
        }
    }
}
