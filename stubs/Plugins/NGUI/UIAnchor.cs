// Stand-in for NGUI's UIAnchor: keeps an object on a side of the screen. There is no screen to
// follow, so the object stays where it is.
using UnityEngine;

public class UIAnchor : MonoBehaviour
{
	public enum Side
	{
		BottomLeft,
		Left,
		TopLeft,
		Top,
		TopRight,
		Right,
		BottomRight,
		Bottom,
		Center,
	}

	public Side side = Side.Center;

	/// <summary>
	/// Anchors the object again, as on start.
	/// </summary>
	public void UIAnchorStart()
	{
	}
}
