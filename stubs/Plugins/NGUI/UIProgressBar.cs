// Stand-in for NGUI's UIProgressBar: a bar filled by a value from 0 to 1.
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
	public UIWidget foregroundWidget;

	[SerializeField] private float _value = 1f;
	[SerializeField] private float _alpha = 1f;

	/// <summary>
	/// Kept between 0 and 1; a filled foreground sprite follows it.
	/// </summary>
	public float value
	{
		get { return _value; }
		set
		{
			_value = Mathf.Clamp01(value);
			UIBasicSprite sprite = foregroundWidget as UIBasicSprite;
			if (sprite != null && sprite.type == UIBasicSprite.Type.Filled) sprite.fillAmount = _value;
		}
	}

	public float alpha
	{
		get { return _alpha; }
		set { _alpha = value; }
	}
}
