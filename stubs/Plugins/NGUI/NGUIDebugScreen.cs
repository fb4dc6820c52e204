// Stand-in helper for the start program, in place of a screen and a touch device: lists the UI
// that would be shown, taps objects as NGUI's UICamera does and types into inputs.
using System.Text;
using UnityEngine;

public static class NGUIDebugScreen
{
	/// <summary>
	/// One line per active object under root (root included), indented two spaces a level: its
	/// path from the top of the hierarchy, then label="text", sprite=name and input="value" for
	/// the UILabel, UISprite and UIInput it holds.
	/// </summary>
	public static string Describe(GameObject root)
	{
		StringBuilder sb = new StringBuilder();
		if (root != null && root.activeInHierarchy) _Describe(root.transform, 0, sb);
		return sb.ToString();
	}

	static void _Describe(Transform t, int level, StringBuilder sb)
	{
		sb.Append(' ', level * 2).Append(PathOf(t.gameObject));
		UILabel label = t.GetComponent<UILabel>();
		if (label != null) sb.Append(" label=\"").Append(label.text).Append('"');
		UISprite sprite = t.GetComponent<UISprite>();
		if (sprite != null && !string.IsNullOrEmpty(sprite.spriteName)) sb.Append(" sprite=").Append(sprite.spriteName);
		UIInput input = t.GetComponent<UIInput>();
		if (input != null) sb.Append(" input=\"").Append(input.value).Append('"');
		sb.Append('\n');
		for (int i = 0; i < t.childCount; i++)
		{
			Transform child = t.GetChild(i);
			if (child.gameObject.activeSelf) _Describe(child, level + 1, sb);
		}
	}

	/// <summary>
	/// Names from the top of the hierarchy down to the object, joined by '/'.
	/// </summary>
	public static string PathOf(GameObject go)
	{
		string path = go.name;
		for (Transform t = go.transform.parent; t != null; t = t.parent) path = t.name + "/" + path;
		return path;
	}

	/// <summary>
	/// Taps the object as UICamera delivers a touch: OnPress(true), OnPress(false), then OnClick
	/// (UIEventListener.onClick, UIButton.onClick). False, with nothing sent, while touch is off,
	/// for an inactive object or for a disabled button.
	/// </summary>
	public static bool Tap(GameObject go)
	{
		if (go == null || UICamera.disableTouch || !go.activeInHierarchy) return false;
		UIButton button = go.GetComponent<UIButton>();
		if (button != null && !button.isEnabled) return false;
		UICamera.hoveredObject = go;
		UICamera.selectedObject = go;
		go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		return true;
	}

	/// <summary>
	/// Types the text into the UIInput on the object or below it, as typing and pressing Enter
	/// would: it selects the input, sets its value (onChange) and submits it (onSubmit, then
	/// OnSubmit to UIEventListener.onSubmit). False when there is no active UIInput.
	/// </summary>
	public static bool Type(GameObject go, string text)
	{
		if (go == null || !go.activeInHierarchy) return false;
		UIInput input = go.GetComponent<UIInput>();
		if (input == null) input = go.GetComponentInChildren<UIInput>();
		if (input == null) return false;
		input.isSelected = true;
		input.value = text;
		input.Submit();
		return true;
	}
}
