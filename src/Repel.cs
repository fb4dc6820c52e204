/*
 * Pushes the hero this sits on toward a point with a smoothed move and keeps it Disabled until the
 * move and an optional wait both end. It then sets the hero back to Ready and removes itself.
 * Because _isHeroObject is true, MoveEffect's callbacks do not recycle the hero.
 */
using UnityEngine;

/// <summary>
/// 击退
/// </summary>
public class Repel : MoveEffect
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

    /// <summary>
    /// 已经过时间
    /// </summary>
    private float _passed;

    private Vector3 _homePostion;

    public void Do(Vector3 target, float time, float wait = 0)
    {
        this._wait = wait;
        this._target = target;
        this._time = Mathf.Max(0.1f, time);// 不能让 time 为 负数 和 0            
        _passed = 0;
        _homePostion = transform.position;

        //state不可移动
        this.GetComponent<Hero>().state = Hero.State.Disabled;

    }
    protected override void _OnUpdate()
    {
        _passed += Time.deltaTime;
        if (_passed > _time + _wait)
        {
            this.GetComponent<Hero>().state = Hero.State.Ready;
            Destroy(this);
        }
        else
        {
            // During the wait, SmoothStep clamps at 1, so the hero stays at _target.
            transform.position = Vector3.Lerp(_homePostion, _target, Mathf.SmoothStep(0f, 1f, _passed / _time));
        }
    }
}
