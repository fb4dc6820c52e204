// Stand-in for NGUI's UIInput: a text field whose text shows in its label.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public UILabel label;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	public List<EventDelegate> onSubmit = new List<EventDelegate>();

	[SerializeField] private string _value = "";
	[SerializeField] private string _defaultText = "";

	/// <summary>
	/// Setting a new text shows it in the label and runs onChange.
	/// </summary>
	public string value
	{
		get { return _value; }
		set
		{
			if (value == null) value = "";
			if (_value == value) return;
			_value = value;
			_UpdateLabel();
			EventDelegate.Execute(onChange);
		}
	}

	public string text
	{
		get { return value; }
		set { this.value = value; }
	}

	/// <summary>
	/// Shown in the label while the field is empty.
	/// </summary>
	public string defaultText
	{
		get { return _defaultText; }
		set
		{
			_defaultText = value;
			_UpdateLabel();
		}
	}

	public bool isSelected
	{
		get { return UICamera.selectedObject == gameObject; }
		set
		{
			if (value) UICamera.selectedObject = gameObject;
			else if (UICamera.selectedObject == gameObject) UICamera.selectedObject = null;
		}
	}

	/// <summary>
	/// As the Enter key does: runs onSubmit and sends OnSubmit to the object.
	/// </summary>
	internal void Submit()
	{
		EventDelegate.Execute(onSubmit);
		gameObject.SendMessage("OnSubmit", SendMessageOptions.DontRequireReceiver);
	}

	void _UpdateLabel()
	{
		if (label != null) label.text = string.IsNullOrEmpty(_value) ? _defaultText : _value;
	}
}
