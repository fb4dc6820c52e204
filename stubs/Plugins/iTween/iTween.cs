// Stand-in for iTween: each call adds an iTween component to the object that moves, scales or
// shakes it over the time, after the delay, with the easing, and then removes itself.
using UnityEngine;

public enum EaseType
{
	linear,
	easeInQuad,
	easeOutQuad,
}

public class iTween : MonoBehaviour
{
	enum Kind
	{
		Position,
		Scale,
		Shake,
	}

	private Kind _kind;
	private Vector3 _from;
	private Vector3 _to;
	private float _time;
	private float _delay;
	private EaseType _easeType;
	private float _elapsed;
	private bool _started;
	private bool _relative;

	/// <summary>
	/// Moves the object to the world position.
	/// </summary>
	public static void MoveTo(GameObject target, Vector3 position, float time)
	{
		_Launch(target, Kind.Position, position, time, 0f, EaseType.easeOutQuad, false);
	}

	public static void ScaleTo(GameObject target, Vector3 scale, float time)
	{
		_Launch(target, Kind.Scale, scale, time, 0f, EaseType.easeOutQuad, false);
	}

	internal static void MoveBy(GameObject target, Vector3 amount, float time, float delay, EaseType easeType)
	{
		_Launch(target, Kind.Position, amount, time, delay, easeType, true);
	}

	internal static void ScaleTo(GameObject target, Vector3 scale, float time, float delay, EaseType easeType)
	{
		_Launch(target, Kind.Scale, scale, time, delay, easeType, false);
	}

	/// <summary>
	/// Sets the scale at once and scales back to where it was.
	/// </summary>
	internal static void ScaleFrom(GameObject target, Vector3 scale, float time, float delay, EaseType easeType)
	{
		Vector3 end = target.transform.localScale;
		target.transform.localScale = scale;
		_Launch(target, Kind.Scale, end, time, delay, easeType, false);
	}

	/// <summary>
	/// Shakes the object by up to the amount, less and less, and puts it back where it was.
	/// </summary>
	internal static void ShakePosition(GameObject target, Vector3 amount, float time, float delay)
	{
		_Launch(target, Kind.Shake, amount, time, delay, EaseType.linear, false);
	}

	static void _Launch(GameObject target, Kind kind, Vector3 to, float time, float delay, EaseType easeType, bool relative)
	{
		iTween tween = target.AddComponent<iTween>();
		tween._kind = kind;
		tween._to = to;
		tween._time = time;
		tween._delay = delay;
		tween._easeType = easeType;
		tween._relative = relative;
	}

	void Update()
	{
		if (_delay > 0f)
		{
			_delay -= Time.deltaTime;
			return;
		}
		if (!_started)
		{
			_started = true;
			_from = _kind == Kind.Scale ? transform.localScale : transform.position;
			if (_relative) _to += _from;
		}
		_elapsed += Time.deltaTime;
		float t = _time > 0f ? Mathf.Clamp01(_elapsed / _time) : 1f;
		_Apply(t);
		if (t >= 1f) Destroy(this);
	}

	void _Apply(float t)
	{
		switch (_kind)
		{
			case Kind.Position:
				transform.position = _from + (_to - _from) * _Ease(t);
				break;
			case Kind.Scale:
				transform.localScale = _from + (_to - _from) * _Ease(t);
				break;
			case Kind.Shake:
				Vector3 shake = t >= 1f ? Vector3.zero : new Vector3(
					Random.Range(-_to.x, _to.x), Random.Range(-_to.y, _to.y), Random.Range(-_to.z, _to.z)) * (1f - t);
				transform.position = _from + shake;
				break;
		}
	}

	float _Ease(float t)
	{
		switch (_easeType)
		{
			case EaseType.easeInQuad: return t * t;
			case EaseType.easeOutQuad: return -t * (t - 2f);
			default: return t;
		}
	}
}

/// <summary>
/// iTween calls written as GameObject extension methods.
/// </summary>
public static class iTweenExtensions
{
	public static void MoveBy(this GameObject go, Vector3 amount, float time, float delay, EaseType easeType)
	{
		iTween.MoveBy(go, amount, time, delay, easeType);
	}

	public static void ScaleTo(this GameObject go, Vector3 scale, float time, float delay, EaseType easeType)
	{
		iTween.ScaleTo(go, scale, time, delay, easeType);
	}

	public static void ScaleFrom(this GameObject go, Vector3 scale, float time, float delay, EaseType easeType)
	{
		iTween.ScaleFrom(go, scale, time, delay, easeType);
	}

	public static void ShakePosition(this GameObject go, Vector3 amount, float time, float delay)
	{
		iTween.ShakePosition(go, amount, time, delay);
	}
}
