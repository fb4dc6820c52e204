// Stand-in for NGUI's TweenPosition: tweens the local position.
using UnityEngine;

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor)
	{
		transform.localPosition = from * (1f - factor) + to * factor;
	}

	/// <summary>
	/// Moves the object from where it is to the local position over the duration.
	/// </summary>
	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition comp = Begin<TweenPosition>(go, duration);
		comp.from = go.transform.localPosition;
		comp.to = pos;
		FinishIfInstant(comp);
		return comp;
	}
}
