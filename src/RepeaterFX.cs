/*
 * Draws a repeating line from repeatGO to one target at a time, pulsing it _times times for
 * _interval each and applying the owning action's effect on new pulses, then recycles. Do aims the
 * first end point at the target's top, centre or bottom FX point according to fxPos. Each update
 * finds the current pulse, fades the line and re-aims it at the current target. If the current
 * target is no longer a legal attack, the next pulse moves on to the following target, and running
 * out of targets recycles early.
 */
using System.Collections.Generic;
using UnityEngine;

public class RepeaterFX : MoveEffect
{
    /// <summary>
    /// chain对象
    /// </summary>
    public GameObject repeatGO;

    public EffectPos fxPos;

    private LineRenderer line;
    private List<Hero> _targets;
    private int _targetIndex = 0;
    /// <summary>
    /// 锁链消失时间 seconds
    /// </summary>
    private float _interval = 0.2f;
    private int _times = 1;
    /// <summary>
    /// 目标序号
    /// </summary>
    private int _index;
    /// <summary>
    /// 已经过时间
    /// </summary>
    private float _passedTime = 0f;


    void Awake()
    {
        line = repeatGO.GetComponent<LineRenderer>();
    }





    public void Do(List<Hero> targets, float interval = 0.2f, int times = 1)
    {
        _targets = targets;
        _interval = interval;
        _times = times;
        _targetIndex = 0;
        line.SetPosition(0, Vector3.zero);
        
        switch (fxPos)
        {
            case EffectPos.Top:
                line.SetPosition(1, _targets[_targetIndex].TopFXPosition - repeatGO.transform.position);
                break;
            case EffectPos.Center:
                line.SetPosition(1, _targets[_targetIndex].FXPosition - repeatGO.transform.position);
                break;
            default:
                line.SetPosition(1, _targets[_targetIndex].BottomFXPosition - repeatGO.transform.position);
                break;
        }
    }
    protected override void _OnUpdate()
    {
        _passedTime += Time.deltaTime;
        // The total duration is _times * _interval.
        if (_passedTime > _times * _interval)
        {
            _targets = null;
            _index = 0;
            _passedTime = 0f;
            Pool.Recycle(gameObject);
        }
        else
        {
            int i = 0;
            for (int j = 1; j <= _times; j++)
            {
                if (j * _interval > _passedTime)
                {
                    i = j - 1;
                    break;
                }
            }

            Color c = Color.white;

            float _passed = _passedTime - i * _interval;
            if (_passed * 2 > _interval)
            {
                // In the second half of a pulse, alpha falls linearly from 1 to 0.1.
                c.a = Mathf.Lerp(0.1f, 1f, (_interval - _passed) * 2 / _interval);
            }
            else
            {
                // A new pulse is only noticed in its first half, and pulse 0 never gets here
                // because _index starts at 0. So times 3 gives at most two hits.
                if (i > _index)
                {
                    if (mHeroAction.IsLegalAttack(_targets[_targetIndex]))
                    {
                        mHeroAction.ApplyEffect(_targets[_targetIndex]);
                    }
                    else
                    {
                        // An illegal target is skipped, and that pulse applies nothing.
                        _targetIndex++;
                        if (_targetIndex >= _targets.Count)
                        {
                            _targets = null;
                            _index = 0;
                            _passedTime = 0f;
                            Pool.Recycle(gameObject);
                            return;
                        }
                    }
                    _index = i;
                }
                // In the first half, alpha stays 0 for the first quarter, then rises to 1. For
                // example, interval 0.2 with _passed 0.075 gives 0.5.
                c.a = Mathf.Max(0, Mathf.Lerp(-1, 1, _passed * 2 / _interval));
            }
            line.SetColors(c, c);
            // The line is re-aimed every frame so it follows a moving target.
            switch (fxPos)
            {
                case EffectPos.Top:
                    line.SetPosition(1, _targets[_targetIndex].TopFXPosition - repeatGO.transform.position);
                    break;
                case EffectPos.Center:
                    line.SetPosition(1, _targets[_targetIndex].FXPosition - repeatGO.transform.position);
                    break;
                default:
                    line.SetPosition(1, _targets[_targetIndex].BottomFXPosition - repeatGO.transform.position);
                    break;
            }
        }

    }

}
