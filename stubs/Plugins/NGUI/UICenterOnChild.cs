// Stand-in for NGUI's UICenterOnChild: moves the scroll view so a chosen child sits in the middle
// of its panel, then reports the move finished on the next frame.
using System.Collections;
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
	public delegate void OnMoveFinished();

	public OnMoveFinished onMoveFinished;

	private GameObject _centeredObject;

	public GameObject centeredObject
	{
		get { return _centeredObject; }
	}

	public void CenterOn(Transform target)
	{
		UIPanel panel = NGUITools.FindInParents<UIPanel>(gameObject);
		if (target == null || panel == null) return;
		_centeredObject = target.gameObject;
		Vector3 offset = panel.clipCenter - panel.transform.InverseTransformPoint(target.position);
		offset.z = 0f;
		panel.MoveRelative(offset);
		StartCoroutine(_Finish());
	}

	/// <summary>
	/// The game's centring with a spring strength; the move is not animated, so it centres as
	/// CenterOn does.
	/// </summary>
	public void CenterOnCustom(Transform target, float strength)
	{
		CenterOn(target);
	}

	IEnumerator _Finish()
	{
		yield return null;
		if (onMoveFinished != null) onMoveFinished();
	}
}
