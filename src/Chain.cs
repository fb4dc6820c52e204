/*
 * Draws a chain line from this effect to a list of heroes one after another, moving to the next
 * target every _interval seconds and fading the line within each step. It recycles after Count *
 * _interval seconds. When isFromAttackerToTarget is false, the line's origin jumps to the previous
 * target at each step, so the chain hops from hero to hero.
 */
using UnityEngine;

public class Chain : ChainBase {

    protected int _index = 0;
    protected float _passedTime = 0f;

    public bool isFromAttackerToTarget = false;

    protected override void _Do()
    {
        if (_targets.Count > 0)
        {
            line.SetPosition(0, Vector3.zero);
            // Line points are relative to the transform, with point 0 at zero, so point 1 is the
            // offset to the target.
            line.SetPosition(1, _targets[0].FXPosition - transform.position);
        }
    }
    protected override void _OnUpdate()
    {
        base._OnUpdate();
        _passedTime += Time.deltaTime;
        if (_passedTime > _targets.Count * _interval)
        {
            _targets = null;
            _index = 0;
            _passedTime = 0f;
            Pool.Recycle(gameObject);
        }
        else
        {
            // Segment i is the first j with j*_interval > _passedTime, minus one; for example,
            // interval 0.2 with 0.45 s passed gives i = 2.
            int i = 0;
            for (int j = 1; j <= _targets.Count; j++)
            {
                if (j * _interval > _passedTime)
                {
                    i = j - 1;
                    break;
                }
            }
            Color c = Color.white;

            float _passed = _passedTime - i * _interval;
            // Alpha eases from 1 down to 0 within each segment and restarts at the next one.
            c.a = EaseUtil.Curve(1, 0, _passed / _interval, EaseUtil.EaseType.easeInElastic);
            line.SetColors(c, c);
            
            if (i > _index)
            {
                if (!isFromAttackerToTarget)
                {
                    // _index still holds the previous segment here, so the origin moves to the
                    // hero just reached.
                    transform.position = _targets[_index].FXPosition;
                }
                line.SetPosition(1, _targets[i].FXPosition - transform.position);
                _index = i;
            }
        }

    }
}
