/*
 * Animates a progress bar, drawn either by a UISlider or by a UISprite fill amount, toward queued
 * target values and wraps through full bars to show level-ups. AddAndPlay splits a target into
 * per-bar targets through _Add and starts the coroutine if none is running. The coroutine moves
 * the value by step every interval seconds. When the bar is already full it resets to zero and
 * raises LevelUpEvent, and every value is reported through OnValueChanged. _lastRate holds the
 * last queued target, so a smaller new target is read as a wrap past full.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ProgressAnimationPlayer : MonoBehaviour {

    public enum SliderType
    {
        SLIDER = 0,
        SPRITE
    }

    public delegate void LevelUpHandler();
    public event LevelUpHandler LevelUpEvent;

    public delegate void ValueChangedHandler(float value);
    public event ValueChangedHandler OnValueChanged;

    public const float MAX_RATE = 1;
    public const float MIN_RATE = 0; 

    public UISlider slider;
    public UISprite spriteForeGround;
    
    public SliderType sliderType;  //判断是使用slider还是image的fillAmount类型

    private List<float> _tasks = new List<float>(); //任务值队列，经验值会改变，此队列用来管理启动之后不同的经验值
    private bool _isPlaying;  //播放的标志
    private float _lastRate;  //此处用来判断进度条的升级临界值，和经验值什么的完全无关

    public float step = 0.1f;  //进度条的增长步长
    public float interval = 0.5f;  //步长改变的频率，越大越慢

    void Start (){
	}

    //ifPlay：是否使用动画播放，特指从0-现在的进度条动画
    public void AddAndPlay(float targetValue, bool ifPlay=true)
    {
        if (ifPlay)
        {
            _Add(targetValue);
            if (!_isPlaying)
            {
                _Play();
            }
        }
        else
        {
            // Without animation the value is applied at once and the queue is left alone, and
            // values above 1 are passed through unsplit.
            _SetValue(targetValue);
            _lastRate = targetValue;
        }
    }
    /// <summary>
    /// Example: with _lastRate 0.3, a target of 2.5 queues 1, 1 and 0.5. With _lastRate 0.7, a
    /// target of 0.4 queues 1 and then 0.4, which is one wrap. Negative targets queue nothing.
    /// </summary>
    private void _Add(float targetValue)
    {
        if (targetValue >= 0)
        {
            if (targetValue > MAX_RATE)  //多个1分开写
            {
                _tasks.Add(MAX_RATE);
                _lastRate = MAX_RATE;
                _Add(targetValue - 1f);  //经验值超过阀值之后分开写入队列中，
            }
            else
            {
                // The MAX_RATE check stops a second full bar from being queued straight after one
                // that was just queued.
                if (targetValue <= _lastRate && !_lastRate.Equals(MAX_RATE))  //有可能出现等级1-2-3
                {
                    _tasks.Add(MAX_RATE);
                    _lastRate = MAX_RATE;
                }
                _tasks.Add(targetValue);
                _lastRate = targetValue;
            }
        }
    }
    private void _SetValue(float value)
    {
        if(sliderType == SliderType.SLIDER){
            slider.value = value;
        }
        else
        {
            spriteForeGround.fillAmount = value;
        }
        //为鞭炮制作经验条的需求，该方法是私有化，添加一个event属性供外部调用
        if (OnValueChanged!=null)
        {
            OnValueChanged(value);
        }

    }
    private float _GetValue()
    {
        if (sliderType == SliderType.SLIDER){
            return slider.value;
        }
        else{
            return spriteForeGround.fillAmount;
        }
    }


    private void _Play()
    {
        // Targets added while the coroutine runs are picked up by its loop, which is why
        // AddAndPlay starts a new one only when _isPlaying is false.
        if (_tasks.Count > 0)
        {
            StartCoroutine("___PlayAnimation");
        }
    }

    IEnumerator ___PlayAnimation()
    {
        _isPlaying = true;

        while (_tasks.Count > 0)
        {
            float targetValue = _tasks[0];
            _tasks.RemoveAt(0);
            // A full bar is snapped to zero before the next target, so each queued 1 followed by
            // another target produces exactly one LevelUpEvent.
            if (_GetValue() >= MAX_RATE)  //升级不可能出现慢慢走然后突然到满的情况，做特殊处理
            {
                _SetValue(MIN_RATE);
                if (LevelUpEvent != null)
                {
                    LevelUpEvent();
                }
            }
            // With step 0.1 and interval 0.5, going from 0 to 0.35 takes four waits (0.1, 0.2,
            // 0.3, 0.35), which is 2 seconds. A target at or below the current value takes no
            // steps.
            while (_GetValue() < targetValue)
            {
                yield return new WaitForSeconds(interval);
                _SetValue(System.Math.Min(_GetValue() + step, targetValue));
            }
        }
        _isPlaying = false;
        
    }

}
