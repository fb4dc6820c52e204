// The game's TouchWatcher: touches on the scene's 3D objects (town buildings,
// the road the camera is dragged along), written from its callers.
using System;
using UnityEngine;

/// <summary>
/// Sits on each touchable scene object and passes the presses and clicks it receives on to the
/// static events: a road object raises the road events with its position, any other object the
/// target events. Nothing is passed on while disableTouch.
/// </summary>
public class TouchWatcher : MonoBehaviour
{
	public static bool disableTouch;

	public static event Action<Vector3> onTouchRoadHandler;
	public static event Action<Vector3> onReleaseRoadHandler;
	public static event Action<GameObject> onMouseDownTargetHandler;
	public static event Action<GameObject> onClickTargetHandler;
	public static event Action onMouseUp;

	/// <summary>True on the road, false on a target.</summary>
	public bool isRoad;

	// The object pressed and not yet released; a click counts only on it.
	private static GameObject _pressed;

	/// <summary>Lets touches through again and forgets a press begun before.</summary>
	public static void ResetDisableTouch()
	{
		disableTouch = false;
		_pressed = null;
	}

	void OnPress(bool isDown)
	{
		if (disableTouch)
			return;
		if (isDown)
		{
			_pressed = gameObject;
			if (isRoad) { if (onTouchRoadHandler != null) onTouchRoadHandler(transform.position); }
			else if (onMouseDownTargetHandler != null) onMouseDownTargetHandler(gameObject);
		}
		else
		{
			if (isRoad) { if (onReleaseRoadHandler != null) onReleaseRoadHandler(transform.position); }
			else if (onMouseUp != null) onMouseUp();
		}
	}

	void OnClick()
	{
		if (disableTouch || _pressed != gameObject)
			return;
		_pressed = null;
		if (!isRoad && onClickTargetHandler != null)
			onClickTargetHandler(gameObject);
	}
}
