// Stand-in for NGUI's UITweener: the base of the tweens. An enabled tween runs in Update over
// Time.deltaTime after its delay, samples from 'from' to 'to' and, played once, stops at the end
// and runs onFinished.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Style
	{
		Once,
		Loop,
		PingPong,
	}

	public Style style = Style.Once;
	public float duration = 1f;
	public float delay;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	private bool _started;
	private float _delayLeft;
	private float _factor;
	private float _sign = 1f;

	public AnimationOrTween.Direction direction { get { return _sign < 0f ? AnimationOrTween.Direction.Reverse : AnimationOrTween.Direction.Forward; } }

	/// <summary>
	/// How far the tween is, from 0 to 1.
	/// </summary>
	public float tweenFactor
	{
		get { return _factor; }
		set { _factor = Mathf.Clamp01(value); }
	}

	void Update()
	{
		float delta = Time.deltaTime;
		if (!_started)
		{
			_started = true;
			_delayLeft = delay;
		}
		if (_delayLeft > 0f)
		{
			_delayLeft -= delta;
			if (_delayLeft > 0f) return;
			delta = -_delayLeft;
		}

		_factor += (duration > 0f ? delta / duration : 1f) * _sign;
		if (style == Style.Loop)
		{
			if (_factor > 1f) _factor -= Mathf.Floor(_factor);
		}
		else if (style == Style.PingPong)
		{
			if (_factor > 1f)
			{
				_factor = 1f - (_factor - Mathf.Floor(_factor));
				_sign = -_sign;
			}
			else if (_factor < 0f)
			{
				_factor = -_factor;
				_factor -= Mathf.Floor(_factor);
				_sign = -_sign;
			}
		}

		if (style == Style.Once && (duration == 0f || _factor > 1f || _factor < 0f))
		{
			_factor = Mathf.Clamp01(_factor);
			OnUpdate(_factor);
			enabled = false;
			EventDelegate.Execute(onFinished);
		}
		else
		{
			OnUpdate(_factor);
		}
	}

	public void PlayForward()
	{
		Play(true);
	}

	public void PlayReverse()
	{
		Play(false);
	}

	public void Play(bool forward)
	{
		_sign = forward ? 1f : -1f;
		enabled = true;
	}

	/// <summary>
	/// Plays back the other way from where it is.
	/// </summary>
	public void Toggle()
	{
		_sign = _factor > 0f ? -_sign : 1f;
		enabled = true;
	}

	/// <summary>
	/// Goes back to the start of the current direction and samples it; the delay counts again.
	/// </summary>
	public void ResetToBeginning()
	{
		_started = false;
		_factor = _sign < 0f ? 1f : 0f;
		OnUpdate(_factor);
	}

	public void RemoveOnFinished(EventDelegate del)
	{
		onFinished.Remove(del);
	}

	/// <summary>
	/// Applies the value at the factor.
	/// </summary>
	protected abstract void OnUpdate(float factor);

	/// <summary>
	/// Gets or adds the tween on the object and plays it once forward from the start over the
	/// duration; a duration of 0 is left for the caller to apply at once.
	/// </summary>
	public static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		comp._started = false;
		comp._factor = 0f;
		comp._sign = 1f;
		comp.duration = duration;
		comp.style = Style.Once;
		comp.enabled = true;
		return comp;
	}

	/// <summary>
	/// Ends a tween of no duration at once, at its end.
	/// </summary>
	protected static void FinishIfInstant(UITweener comp)
	{
		if (comp.duration > 0f) return;
		comp._factor = 1f;
		comp.OnUpdate(1f);
		comp.enabled = false;
	}
}
