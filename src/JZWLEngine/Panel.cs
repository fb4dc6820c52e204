// Own code (the maker's missing framework): the base of the game's UI panels.
// A panel is made by Pool.Get and shown at once. Awake runs _PreStart; Start opens it: it joins the
// open panel lists, takes the depth above the others (unless its depth is fixed), gets its Mask,
// runs _Init, pops in over popOutTime and then runs _Opened. ToClosePanel (or deactivating or
// destroying it) closes it: it leaves the lists and runs _Dispose. A panel deactivated while
// justHide is set is only hidden and stays open.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class Panel : MonoBehaviour
{
	/// <summary>Open panels whose depth is not fixed.</summary>
	public static List<Panel> allPanels = new List<Panel>();
	/// <summary>All open panels, those with a fixed depth included.</summary>
	public static List<Panel> allPanelsWithFixDepth = new List<Panel>();

	private const int DEPTH_STEP = 10;

	/// <summary>Whether the panel gets a Mask behind it when it opens.</summary>
	public bool hasMask = true;
	/// <summary>Whether the panel pops in when it opens.</summary>
	public bool isPopup = true;
	/// <summary>Seconds the pop-in takes.</summary>
	public float popOutTime = 0.2f;
	/// <summary>Set while the panel is only hidden, so deactivating it does not close it.</summary>
	[NonSerialized]
	public bool justHide = false;
	/// <summary>The full-screen sprite behind the panel that takes the clicks around it.</summary>
	[NonSerialized]
	public GameObject Mask;

	/// <summary>Added to the screen size for the Mask's size.</summary>
	protected Vector2 _maskOffset = new Vector2(100f, 100f);

	private UIPanel _uiPanel;
	private bool _started = false;
	private bool _isOpen = false;
	/// <summary>The children HideBody hid, until ShowBody shows them again.</summary>
	private List<GameObject> _hiddenBody;

	protected IFacade facade { get { return Facade.Instance; } }

	/// <summary>A panel with a fixed depth keeps its own depth and is left out of allPanels.</summary>
	protected virtual bool _fixDepth { get { return false; } }

	#region Unity
	protected void Awake()
	{
		_uiPanel = GetComponent<UIPanel>();
		_PreStart();
	}

	protected void Start()
	{
		_started = true;
		_Open();
	}

	/// <summary>A closed panel that is shown again opens again.</summary>
	protected void OnEnable()
	{
		if (_started && !_isOpen && !justHide)
		{
			_Open();
		}
	}

	protected void OnDisable()
	{
		if (_isOpen && !justHide)
		{
			_Close();
		}
	}

	protected virtual void OnDestroy()
	{
		if (_isOpen)
		{
			_Close();
		}
	}
	#endregion

	#region overridables
	/// <summary>Sets the panel's first state; runs once, when it is made.</summary>
	protected virtual void _PreStart()
	{
	}

	/// <summary>Hooks the panel up when it opens.</summary>
	protected virtual void _Init()
	{
	}

	/// <summary>Runs when the pop-in is over.</summary>
	protected virtual void _Opened()
	{
	}

	/// <summary>Unhooks the panel when it closes.</summary>
	protected virtual void _Dispose()
	{
	}
	#endregion

	#region public
	/// <summary>Closes the panel and gives it back to the pool.</summary>
	public void ToClosePanel()
	{
		if (_isOpen)
		{
			_Close();
		}
		Pool.Recycle(gameObject);
	}

	/// <summary>Puts the panel above every other open panel and returns its depth.</summary>
	public int AdjustPanelDepth()
	{
		int depth = 0;
		foreach (Panel p in allPanels)
		{
			if (p != null && p != this && p._uiPanel != null)
			{
				depth = Math.Max(depth, p._uiPanel.depth);
			}
		}
		depth += DEPTH_STEP;
		if (_uiPanel != null)
		{
			_uiPanel.depth = depth;
		}
		return depth;
	}

	/// <summary>Stops the UI from taking touches, as while the panel animates.</summary>
	public void DisableTouch()
	{
		UICamera.disableTouch = true;
	}

	public void EnableTouch()
	{
		UICamera.disableTouch = false;
	}

	public void MaskShow()
	{
		if (Mask == null)
		{
			_CreateMask();
		}
		Mask.SetActive(true);
	}

	public void MaskHide()
	{
		if (Mask != null)
		{
			Mask.SetActive(false);
		}
	}

	/// <summary>
	/// Hides the panel's body, its children other than the Mask, as while it waits for its data.
	/// Only the children it hides are shown again by ShowBody.
	/// </summary>
	public void HideBody()
	{
		if (_hiddenBody != null)
		{
			return;
		}
		_hiddenBody = new List<GameObject>();
		foreach (Transform child in transform)
		{
			if (child.gameObject != Mask && child.gameObject.activeSelf)
			{
				_hiddenBody.Add(child.gameObject);
				child.gameObject.SetActive(false);
			}
		}
	}

	public void ShowBody()
	{
		if (_hiddenBody == null)
		{
			return;
		}
		foreach (GameObject go in _hiddenBody)
		{
			if (go != null)
			{
				go.SetActive(true);
			}
		}
		_hiddenBody = null;
	}
	#endregion

	/// <summary>The size that covers the whole screen.</summary>
	protected Vector2 _GetMaxSize()
	{
		return new Vector2(Screen.width, Screen.height);
	}

	#region open and close
	private void _Open()
	{
		_isOpen = true;
		if (!_fixDepth)
		{
			allPanels.Add(this);
			AdjustPanelDepth();
		}
		allPanelsWithFixDepth.Add(this);
		if (hasMask && Mask == null)
		{
			_CreateMask();
		}
		_Init();
		StartCoroutine(_PopIn());
	}

	private IEnumerator _PopIn()
	{
		if (isPopup && popOutTime > 0f)
		{
			Vector3 scale = transform.localScale;
			for (float t = 0f; t < popOutTime; t += Time.deltaTime)
			{
				transform.localScale = scale * Mathf.Lerp(0.8f, 1f, t / popOutTime);
				yield return null;
			}
			transform.localScale = scale;
		}
		if (_isOpen)
		{
			_Opened();
		}
	}

	private void _Close()
	{
		_isOpen = false;
		allPanels.Remove(this);
		allPanelsWithFixDepth.Remove(this);
		_Dispose();
	}

	private void _CreateMask()
	{
		Mask = new GameObject("Mask");
		Mask.layer = gameObject.layer;
		Mask.transform.parent = transform;
		Mask.transform.localPosition = Vector3.zero;
		Mask.transform.localScale = Vector3.one;
		Vector2 size = _GetMaxSize() + _maskOffset;
		UISprite sprite = Mask.AddComponent<UISprite>();
		sprite.width = (int)size.x;
		sprite.height = (int)size.y;
		sprite.color = new Color(0f, 0f, 0f, 0.5f);
	}
	#endregion
}
