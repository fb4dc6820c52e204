// Stand-in for NGUI's UIButton: a clickable button with colours and sprites for its states.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public GameObject tweenTarget;
	public Color defaultColor = Color.white;
	public Color hover = Color.white;
	public Color pressed = Color.white;
	public Color disabledColor = Color.gray;
	public string normalSprite;
	public string hoverSprite;
	public string pressedSprite;
	public string disabledSprite;
	public List<EventDelegate> onClick = new List<EventDelegate>();

	[SerializeField] private bool _isEnabled = true;

	/// <summary>
	/// A disabled button takes no clicks.
	/// </summary>
	public bool isEnabled
	{
		get { return _isEnabled && enabled; }
		set { _isEnabled = value; }
	}

	void OnClick()
	{
		if (isEnabled) EventDelegate.Execute(onClick);
	}
}
