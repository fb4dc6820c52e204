// Stand-in for NGUI's UIBasicSprite: the fill settings shared by sprites and textures.
using UnityEngine;

public class UIBasicSprite : UIWidget
{
	public enum Type
	{
		Simple,
		Sliced,
		Filled,
	}

	/// <summary>
	/// Cornor91 and Cornor1379 are the game's own corner fills.
	/// </summary>
	public enum FillDirection
	{
		Horizontal,
		Cornor91,
		Cornor1379,
	}

	[SerializeField] private Type _type = Type.Simple;
	[SerializeField] private FillDirection _fillDirection = FillDirection.Horizontal;
	[SerializeField] private float _fillAmount = 1f;

	public Type type
	{
		get { return _type; }
		set { _type = value; }
	}

	public FillDirection fillDirection
	{
		get { return _fillDirection; }
		set { _fillDirection = value; }
	}

	/// <summary>
	/// Kept between 0 and 1.
	/// </summary>
	public float fillAmount
	{
		get { return _fillAmount; }
		set { _fillAmount = Mathf.Clamp01(value); }
	}
}
