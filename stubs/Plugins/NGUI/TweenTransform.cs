// Stand-in for NGUI's TweenTransform: tweens position, rotation and scale from one transform to
// another; without 'from' it starts where the object was when first sampled.
using UnityEngine;

public class TweenTransform : UITweener
{
	public Transform from;
	public Transform to;

	private bool _startKept;
	private Vector3 _startPosition;
	private Quaternion _startRotation;
	private Vector3 _startScale;

	protected override void OnUpdate(float factor)
	{
		if (to == null) return;
		if (!_startKept)
		{
			_startKept = true;
			_startPosition = transform.position;
			_startRotation = transform.rotation;
			_startScale = transform.localScale;
		}
		Vector3 pos = from != null ? from.position : _startPosition;
		Quaternion rot = from != null ? from.rotation : _startRotation;
		Vector3 scale = from != null ? from.localScale : _startScale;
		transform.position = pos * (1f - factor) + to.position * factor;
		transform.rotation = Quaternion.Slerp(rot, to.rotation, factor);
		transform.localScale = scale * (1f - factor) + to.localScale * factor;
	}
}
