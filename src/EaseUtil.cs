using UnityEngine;

/// <summary>
/// Easing curves from start to end; value is the progress, 0 to 1.
/// </summary>
public static class EaseUtil
{
    public enum EaseType
    {
        linear,
        easeOutBack,
        easeInElastic,
    }

    public static float Curve(float start, float end, float value, EaseType type)
    {
        switch (type)
        {
            case EaseType.easeOutBack:
                return easeOutBack(start, end, value);
            case EaseType.easeInElastic:
                return easeInElastic(start, end, value);
            default:
                return Mathf.LerpUnclamped(start, end, value);
        }
    }

    /// <summary>
    /// Passes end and comes back to it; a larger overshoot goes further past.
    /// </summary>
    public static float easeOutBack(float start, float end, float value, float overshoot = 1.70158f)
    {
        end -= start;
        value -= 1;
        return end * (value * value * ((overshoot + 1) * value + overshoot) + 1) + start;
    }

    /// <summary>
    /// Swings around start with a growing amplitude, then goes to end at 1.
    /// </summary>
    public static float easeInElastic(float start, float end, float value)
    {
        end -= start;
        if (value <= 0) return start;
        if (value >= 1) return start + end;
        float period = 0.3f;
        float s = period / 4;
        value -= 1;
        return -(end * Mathf.Pow(2, 10 * value) * Mathf.Sin((value - s) * (2 * Mathf.PI) / period)) + start;
    }
}
