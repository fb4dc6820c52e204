// The game's AspectUtility: the screen area the game is drawn in, written
// from its callers.
using UnityEngine;

/// <summary>The game fills the whole screen here, so its area is the screen's.</summary>
public class AspectUtility
{
	public static int screenWidth
	{
		get { return Screen.width; }
	}

	public static int screenHeight
	{
		get { return Screen.height; }
	}

	/// <summary>The area in screen pixels.</summary>
	public static Rect screenRect
	{
		get { return new Rect(0, 0, screenWidth, screenHeight); }
	}
}
