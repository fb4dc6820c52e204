// Stand-in for NGUI's UIEventListener: turns the input messages UICamera sends to its object
// (OnClick, OnPress, OnDrag, OnHover, OnKey, OnSubmit) into delegate calls.
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public delegate void BoolDelegate(GameObject go, bool state);
	public delegate void VectorDelegate(GameObject go, Vector2 delta);
	public delegate void KeyCodeDelegate(GameObject go, KeyCode key);

	public object parameter;

	public VoidDelegate onClick;
	public VoidDelegate onSubmit;
	public BoolDelegate onPress;
	public BoolDelegate onHover;
	public VectorDelegate onDrag;
	public KeyCodeDelegate onKey;

	void OnClick() { if (onClick != null) onClick(gameObject); }
	void OnSubmit() { if (onSubmit != null) onSubmit(gameObject); }
	void OnPress(bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }
	void OnHover(bool isOver) { if (onHover != null) onHover(gameObject, isOver); }
	void OnDrag(Vector2 delta) { if (onDrag != null) onDrag(gameObject, delta); }
	void OnKey(KeyCode key) { if (onKey != null) onKey(gameObject, key); }

	/// <summary>
	/// The listener of the object, added when it has none.
	/// </summary>
	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener == null) listener = go.AddComponent<UIEventListener>();
		return listener;
	}
}
