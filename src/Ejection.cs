/*
 * Moves the effect from an attacker position through a list of heroes in order at constant speed,
 * and recycles after the last one. Each frame, _OnUpdate works out the current leg from the total
 * elapsed time and the leg lengths at the heroes' current positions. It then eases the object
 * toward that leg's target.
 */
using System.Collections.Generic;
using UnityEngine;

public class Ejection : MoveEffect
{
    public bool isLook = false;
    /// <summary>
    /// 飞行速度
    /// </summary>
    private float _flySpeed = 10f;
    protected List<Hero> _targets;
    /// <summary>
    /// 已经过时间
    /// </summary>
    protected float _passedTime = 0f;
    /// <summary>
    /// 目标序号
    /// </summary>
    protected int _index;
    private Vector3 _attackerPos;
    public void Do(List<Hero> targets, Vector3 attackPos,float flySpeed = 10f)
    {
        _targets = targets;
        _flySpeed = flySpeed;
        _attackerPos = attackPos;
    }
    protected override void _OnUpdate()
    {
        base._OnUpdate();
        _passedTime += Time.deltaTime;
        float t = 0f;//单个间隔实际时间
        float passedTime = 0f;//已过时间
        bool isFinished = false;//是否已经结束
        _index = 0;//当前飞行段（0，1，2，……_targets.Count-1）
        // Walks the legs in order and sums their durations (distance / speed) until the sum passes
        // the elapsed time. For example, legs of 2 and 3 units at speed 10 take 0.2 s and 0.3 s,
        // so 0.35 s elapsed selects leg 1. Finishing the last leg sets isFinished.
        while (_index<_targets.Count)
        {
            if (_index <= 0)
            {
                t = Vector3.Distance(_attackerPos, _targets[0].FXPosition) / _flySpeed;
            }
            else
            {
                t = Vector3.Distance(_targets[_index - 1].FXPosition, _targets[_index].FXPosition) / _flySpeed;
            }
            if (passedTime + t > _passedTime)
            { 
                t = _passedTime - passedTime;
                isFinished = false;
                break;
            }
            passedTime += t;
            if (_index == _targets.Count - 1)
            {
                isFinished = true;
            }
            _index++;

        }
        if (isFinished)
        {
            _targets = null;
            _passedTime = 0f;
            _index = 0;
            Pool.Recycle(gameObject);
        }
        else
        {
            float distance = Vector3.Distance(transform.position, _targets[_index].FXPosition);
            float time = distance / _flySpeed;
            if (Time.timeScale > 0)
            {
                // Lerping by deltaTime over the remaining time moves about _flySpeed*deltaTime
                // toward the target. The step is skipped while timeScale is 0.
                transform.position = Vector3.Lerp(transform.position, _targets[_index].FXPosition, Time.deltaTime / time);
            }
            if (isLook)
            {
                transform.LookAt(_targets[_index].FXPosition);
            }
        }

    }

}
