/*
 * Moves the effect along a chain of target heroes and back to its owner, and can deactivate the
 * owner and make it unreachable in the meantime. _Do appends the owner to the target list so the
 * last leg returns home. _OnUpdate interpolates between consecutive positions over each _interval
 * and recycles once every leg has passed. _Dispose destroys the Unreachable effect and reactivates
 * the owner.
 */
using UnityEngine;

public class ChainHome : ChainBase
{
    Unreachable _invincible;
    /// <summary>
    /// 隐藏本体
    /// </summary>
    public bool hideOwner = true;
    public bool isInvincible = true;

    /// <summary>
    /// 上一个位置
    /// </summary>
    Vector3 _lastPos;
    /// <summary>
    /// 下一个位置
    /// </summary>
    Vector3 _nextPos;

    protected int _index = 0;
    protected float _passedTime = 0f;

    protected override void _Do()
    {
        if (isInvincible)
        {
            // Kept so that _Dispose can destroy the effect added to the hero.
            _invincible = mHeroAction.mHero.AddEffect<Unreachable>();
        }
        if (hideOwner)
        {
            mHeroAction.mHero.gameObject.SetActive(false);
        }

        _lastPos = transform.position;
        _nextPos = _targets[0].FXPosition;

        // Appending the owner makes the final leg return to it and adds one interval to the total
        // duration; the caller's list is changed in place.
        _targets.Add(mHeroAction.mHero);
    }

    protected override void _OnUpdate()
    {
        base._OnUpdate();
        _passedTime += Time.deltaTime;
        if (_passedTime > _targets.Count * _interval)
        {
            _Home();
        }
        else
        {
            int i = 0;
            for (int j = 1; j <= _targets.Count; j++)
            {
                if (j * _interval > _passedTime)
                {
                    i = j - 1;
                    break;
                }
            }

            float _passed = _passedTime - i * _interval;
            // Progress within the current leg runs from 0 to 1, moving from _lastPos toward
            // _nextPos.
            transform.position = Vector3.Lerp(_lastPos, _nextPos, _passed / _interval);
        

            // When a new leg starts, the old end point becomes the new start and the line's second
            // point becomes a unit vector toward the next target.
            if (i > _index)
            {
                _lastPos = _nextPos;
                _nextPos = _targets[i].FXPosition;
                transform.position = _lastPos;
                Vector3 delta = _nextPos - _lastPos;
                line.SetPosition(1, delta / delta.magnitude);
                _index = i;
            }
        }
    }
    private void _Home()
    {
        _targets = null;
        _index = 0;
        _passedTime = 0f;
        Pool.Recycle(gameObject);
    }

    protected override void _Dispose()
    {
        if (_invincible != null)
        {
            Destroy(_invincible);
            _invincible = null;
        }
        if (hideOwner)
        {
            mHeroAction.mHero.gameObject.SetActive(true);
        }
        base._Dispose();
    }

  


}
