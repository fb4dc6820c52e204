using UnityEngine;
using System.Collections;

/// <summary>
/// Moves the UISlider on the same object to a value over time seconds. With isLoop the value counts
/// whole bars: from 0.3 to 2.4 the bar fills twice, onFull runs at each fill, and it stops at
/// 0.4. Without it the value stays in 0..1 and onFull runs once the bar gets there.
/// </summary>
public class SmoothSlider : MonoBehaviour
{
    private UISlider _slider;

    public void Do(float value, float time, System.Action onFull, bool isLoop = false)
    {
        // A new call takes over from wherever the bar is now.
        StopAllCoroutines();
        _slider = GetComponent<UISlider>();
        StartCoroutine(_Do(_slider.value, isLoop ? value : Mathf.Clamp01(value), time, onFull, isLoop));
    }

    private IEnumerator _Do(float from, float to, float time, System.Action onFull, bool isLoop)
    {
        float passedTime = 0;
        int fills = 0;
        while (true)
        {
            float t = time > 0 ? Mathf.Clamp01(passedTime / time) : 1;
            float current = Mathf.Lerp(from, to, t);
            if (isLoop)
            {
                // A bar ending on a whole number stays full: 2.0 is one fill and a full bar.
                int passed = current > 0 ? Mathf.CeilToInt(current) - 1 : 0;
                for (; fills < passed; fills++)
                {
                    if (onFull != null) onFull();
                }
                _slider.value = current - fills;
            }
            else
            {
                _slider.value = current;
            }
            if (t >= 1) break;
            yield return null;
            passedTime += Time.deltaTime;
        }
        if (!isLoop && onFull != null) onFull();
    }
}
