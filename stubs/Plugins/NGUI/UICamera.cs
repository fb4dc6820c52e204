// Stand-in for NGUI's UICamera: the input dispatcher. Touch can be switched off while the game
// waits for the server; the objects last touched are kept.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	/// <summary>
	/// While true no touch reaches the UI.
	/// </summary>
	public static bool disableTouch;

	public static GameObject hoveredObject;
	public static GameObject selectedObject;

	/// <summary>
	/// Drops the press and hover state left from before touch was switched off.
	/// </summary>
	public static void ResetDisableTouch()
	{
		hoveredObject = null;
		selectedObject = null;
	}
}
