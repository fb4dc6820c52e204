// Stand-in for NGUI's UILabel: a widget showing text.
using UnityEngine;

public class UILabel : UIWidget
{
	public enum Effect
	{
		None,
		Shadow,
	}

	[SerializeField] private string _text = "";
	[SerializeField] private int _fontSize = 16;
	[SerializeField] private Effect _effectStyle = Effect.None;
	[SerializeField] private bool _applyGradient;
	[SerializeField] private bool _supportEncoding = true;

	public string text
	{
		get { return _text; }
		set { _text = value; }
	}

	public int fontSize
	{
		get { return _fontSize; }
		set { _fontSize = value; }
	}

	public Effect effectStyle
	{
		get { return _effectStyle; }
		set { _effectStyle = value; }
	}

	public bool applyGradient
	{
		get { return _applyGradient; }
		set { _applyGradient = value; }
	}

	/// <summary>
	/// Whether [rrggbb] colour markup in the text is read as colour.
	/// </summary>
	public bool supportEncoding
	{
		get { return _supportEncoding; }
		set { _supportEncoding = value; }
	}
}
