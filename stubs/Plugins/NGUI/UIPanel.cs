// Stand-in for NGUI's UIPanel: a group of widgets with its own depth and alpha, clipped to a
// region. Moving a clipped panel's content shifts clipOffset the other way, as NGUI does.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	[SerializeField] private float _alpha = 1f;
	[SerializeField] private int _depth;
	[SerializeField] private Vector4 _baseClipRegion;
	[SerializeField] private Vector2 _clipOffset;

	public float alpha
	{
		get { return _alpha; }
		set { _alpha = Mathf.Clamp01(value); }
	}

	public int depth
	{
		get { return _depth; }
		set { _depth = value; }
	}

	/// <summary>
	/// Centre x, y and size z, w of the clip region in the panel's space.
	/// </summary>
	public Vector4 baseClipRegion
	{
		get { return _baseClipRegion; }
		set { _baseClipRegion = value; }
	}

	public Vector2 clipOffset
	{
		get { return _clipOffset; }
		set { _clipOffset = value; }
	}

	/// <summary>
	/// The clip region's centre in the panel's space.
	/// </summary>
	internal Vector3 clipCenter
	{
		get { return new Vector3(_baseClipRegion.x + _clipOffset.x, _baseClipRegion.y + _clipOffset.y, 0f); }
	}

	/// <summary>
	/// Corners of the clip region in world space: bottom left, top left, top right, bottom right.
	/// </summary>
	public Vector3[] worldCorners
	{
		get
		{
			Vector3 c = clipCenter;
			float hw = _baseClipRegion.z * 0.5f;
			float hh = _baseClipRegion.w * 0.5f;
			return new Vector3[]
			{
				transform.TransformPoint(new Vector3(c.x - hw, c.y - hh, 0f)),
				transform.TransformPoint(new Vector3(c.x - hw, c.y + hh, 0f)),
				transform.TransformPoint(new Vector3(c.x + hw, c.y + hh, 0f)),
				transform.TransformPoint(new Vector3(c.x + hw, c.y - hh, 0f)),
			};
		}
	}

	/// <summary>
	/// Moves the panel's content by the offset, keeping the clip region where it was on screen.
	/// </summary>
	internal void MoveRelative(Vector3 offset)
	{
		transform.localPosition += offset;
		_clipOffset -= new Vector2(offset.x, offset.y);
	}
}
