/*
 * Pooled text panel that shows a message for a set time and then recycles itself. ShowTime
 * activates it, stops any running timer, resets alpha and elapsed time, then starts CloseTime.
 * _Init and _Dispose reset elapsed time on enable and disable.
 */
using UnityEngine;
using System.Collections;

//显示文本面板
public class ShowPanel : Panel
{
    //显示消息
    public UILabel content;
    //背景
    public UISprite bg;

    //保持显示的时间
    private float _keepTime;

    //当前的计时协程
    private Coroutine _closeRoutine;

    protected override void _Init()
    {
        GetComponent<UIPanel>().alpha = 1.0f;
        _keepTime = 0;
    }

    protected override void _Dispose()
    {
        _keepTime = 0;
    }


    protected override bool _fixDepth
    {
        get
        {
            return true;
        }
    }

    /// <summary>
    /// 指定要显示的时间
    /// </summary>
    /// <param name="time">显示的时间</param>
    /// <param name="move">是否移动</param>
    public void ShowTime(float time, bool move)
    {
        gameObject.SetActive(true);
        if (_closeRoutine != null)
        {
            // Stopping the previous timer keeps two coroutines from moving, fading and recycling
            // the same panel.
            StopCoroutine(_closeRoutine);
        }
        _keepTime = 0;
        GetComponent<UIPanel>().alpha = 1.0f;
        _closeRoutine = StartCoroutine(CloseTime(time, move));
    }

    IEnumerator CloseTime(float time, bool move)
    {
        while (_keepTime < time)
        {
            _keepTime += Time.deltaTime;
            if (move)
            {
                transform.localPosition += Vector3.up;
            }
            // Past half the duration, alpha drops 0.1 per step, so it reaches zero about ten steps
            // later. Elapsed time grows by Time.deltaTime per step, not by the 0.01 s wait.
            if (_keepTime > time / 2f)
            {
                GetComponent<UIPanel>().alpha -= 0.1f;
            }
            yield return new WaitForSeconds(0.01f);
        }
        Pool.Recycle(gameObject);
    }
}
