// Stand-in for NGUI's UIWidget: the base of every drawn UI element, keeping its size, depth and
// colour. Nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	[SerializeField] private Color _color = Color.white;
	[SerializeField] private int _width = 100;
	[SerializeField] private int _height = 100;
	[SerializeField] private int _depth;

	public Color color
	{
		get { return _color; }
		set { _color = value; }
	}

	/// <summary>
	/// The alpha of the colour.
	/// </summary>
	public float alpha
	{
		get { return _color.a; }
		set { _color.a = value; }
	}

	public int width
	{
		get { return _width; }
		set { _width = value; }
	}

	public int height
	{
		get { return _height; }
		set { _height = value; }
	}

	public int depth
	{
		get { return _depth; }
		set { _depth = value; }
	}

	public void SetDimensions(int w, int h)
	{
		_width = w;
		_height = h;
	}

	/// <summary>
	/// Sizes the widget to its art; without art the size stays.
	/// </summary>
	public virtual void MakePixelPerfect()
	{
	}
}
