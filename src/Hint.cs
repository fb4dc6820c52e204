// The game's Hint: the short notice on the GUI_Hint prefab, written from its
// callers.
using UnityEngine;

/// <summary>
/// 提示：一行文字，显示一会儿后自己消失。
/// One hint at a time: a new Show replaces the one still up. Font size 0 keeps the prefab's size.
/// </summary>
public class Hint : MonoBehaviour
{
	#region 预设
	public UILabel content;
	public UISprite bg;
	/// <summary>Seconds the hint stays up.</summary>
	public float showTime = 2f;
	#endregion

	private static Hint _current;

	private int _defaultFontSize;
	private Color _defaultColor;

	void Awake()
	{
		_defaultFontSize = content.fontSize;
		_defaultColor = content.color;
	}

	public static void Show(string text)
	{
		Show(text, 0);
	}

	public static void Show(string text, int fontSize)
	{
		Hint hint = _Open(text, fontSize);
		hint.content.color = hint._defaultColor;
	}

	public static void Show(string text, int fontSize, Color color)
	{
		_Open(text, fontSize).content.color = color;
	}

	private static Hint _Open(string text, int fontSize)
	{
		if (_current != null)
			_current._Close();
		_current = Pool.Get(ResConfig.GUI_HINT, Scene.Instance.uiLayer2D).GetComponent<Hint>();
		_current.content.fontSize = fontSize > 0 ? fontSize : _current._defaultFontSize;
		_current.content.text = text;
		// The background pads the label by 40 wide and 20 tall.
		_current.bg.width = _current.content.width + 40;
		_current.bg.height = _current.content.height + 20;
		_current.CancelInvoke("_Close");
		_current.Invoke("_Close", _current.showTime);
		return _current;
	}

	private void _Close()
	{
		CancelInvoke("_Close");
		if (_current == this)
			_current = null;
		Pool.Recycle(gameObject);
	}
}
