// Stand-in for NGUI's UIScrollView: a clipped panel whose content the player drags. Only taps are
// delivered, so it is never dragged; it keeps the position it starts from to go back to.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	public bool restrictWithinPanel = true;
	public Vector2 customMovement;
	public UIProgressBar verticalScrollBar;

	private bool _startKept;
	private Vector3 _startPosition;
	private Vector2 _startClipOffset;

	void Awake()
	{
		_KeepStart();
	}

	/// <summary>
	/// Always false: no drag is delivered.
	/// </summary>
	public bool isDragging
	{
		get { return false; }
	}

	/// <summary>
	/// Moves the content back to where it started.
	/// </summary>
	public void ResetPosition()
	{
		_KeepStart();
		UIPanel panel = GetComponent<UIPanel>();
		transform.localPosition = _startPosition;
		if (panel != null) panel.clipOffset = _startClipOffset;
	}

	/// <summary>
	/// Without drawn content there is no bottom to scroll to, so it is the start position.
	/// </summary>
	public void ResetPositionToBottom()
	{
		ResetPosition();
	}

	/// <summary>
	/// Whether the content had to be moved back inside the panel; content is never dragged out.
	/// </summary>
	public bool RestrictWithinBounds(bool instant, bool horizontal, bool vertical)
	{
		return false;
	}

	void _KeepStart()
	{
		if (_startKept) return;
		_startKept = true;
		_startPosition = transform.localPosition;
		UIPanel panel = GetComponent<UIPanel>();
		if (panel != null) _startClipOffset = panel.clipOffset;
	}
}
