// Stand-in for 2D Toolkit's tk2dTextMesh: text with colours and scale, rebuilt on Commit. Nothing
// is drawn.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
	[SerializeField] private string _text = "";
	[SerializeField] private Color _color = Color.white;
	[SerializeField] private Color _color2 = Color.white;
	[SerializeField] private bool _useGradient;
	[SerializeField] private Vector3 _scale = Vector3.one;

	public string text
	{
		get { return _text; }
		set { _text = value; }
	}

	public Color color
	{
		get { return _color; }
		set { _color = value; }
	}

	/// <summary>
	/// The lower colour of the gradient.
	/// </summary>
	public Color color2
	{
		get { return _color2; }
		set { _color2 = value; }
	}

	public bool useGradient
	{
		get { return _useGradient; }
		set { _useGradient = value; }
	}

	public Vector3 scale
	{
		get { return _scale; }
		set { _scale = value; }
	}

	/// <summary>
	/// Rebuilds the mesh from the values set; there is no mesh.
	/// </summary>
	public void Commit()
	{
	}
}
