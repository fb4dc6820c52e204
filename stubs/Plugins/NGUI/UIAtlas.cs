// Stand-in for NGUI's UIAtlas: a texture with the named sprites cut from it.
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
	[SerializeField] private Texture _texture;
	[SerializeField] private List<UISpriteData> _sprites = new List<UISpriteData>();

	public Texture texture
	{
		get { return _texture; }
		set { _texture = value; }
	}

	/// <summary>
	/// The sprite of that name, or null.
	/// </summary>
	public UISpriteData GetSprite(string name)
	{
		return _sprites.Find(s => s.name == name);
	}
}

/// <summary>
/// Where a sprite lies in its atlas, in pixels from the top left.
/// </summary>
[System.Serializable]
public class UISpriteData
{
	public string name;
	public int x;
	public int y;
	public int width;
	public int height;
}
