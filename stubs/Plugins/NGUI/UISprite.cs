// Stand-in for NGUI's UISprite: a widget showing one sprite of an atlas by name.
using UnityEngine;

public class UISprite : UIBasicSprite
{
	[SerializeField] private UIAtlas _atlas;
	[SerializeField] private string _spriteName;

	public UIAtlas atlas
	{
		get { return _atlas; }
		set { _atlas = value; }
	}

	public string spriteName
	{
		get { return _spriteName; }
		set { _spriteName = value; }
	}

	/// <summary>
	/// Takes the size the atlas gives the sprite, when the atlas knows it.
	/// </summary>
	public override void MakePixelPerfect()
	{
		UISpriteData data = _atlas != null ? _atlas.GetSprite(_spriteName) : null;
		if (data != null) SetDimensions(data.width, data.height);
	}
}
