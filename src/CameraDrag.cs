/*
 * Pans Camera.main along x while a road touch is held. Start works out the x limits and a
 * pixel-to-world scale once, touch events start and stop a drag, and Update places the camera each
 * frame relative to where the drag began, clamped between the anchors.
 */
using UnityEngine;

public class CameraDrag : MonoBehaviour
{
	public Transform anchorL;
	public Transform anchorR;
	public Transform anchorFront;

	private float _anchorL;
	private float _anchorR;
	private float _distance;
	private float _screenDistance;
	private float _factor = 1f;

	private bool _isDraging;
	private Vector3 _homePos;
	private float _beginMousePosX;

	private void Start()
	{
		Audio.Instance.transform.parent = transform;

		// Half the visible width at the anchor's depth: depth times the tangent of half the field
		// of view (degrees times PI/360 gives radians) times the aspect ratio; moving each anchor
		// inward by this amount keeps the view edges inside the anchors.
		float l = (anchorL.position.z - Camera.main.transform.position.z) * Mathf.Tan(Camera.main.fieldOfView * Mathf.PI / 360) * AspectUtility.screenWidth / AspectUtility.screenHeight;
		Vector3 pointL = anchorL.position;
		pointL.x += l;
		Vector3 pointR = anchorR.position;
		pointR.x -= l;

		Vector3 screenPointL = Camera.main.WorldToScreenPoint(pointL);
		Vector3 screenPointR = Camera.main.WorldToScreenPoint(pointR);
		_distance = pointR.x - pointL.x;
		_screenDistance = screenPointR.x - screenPointL.x;
		_anchorL = pointL.x;
		_anchorR = pointR.x;
		_factor = (Camera.main.transform.position.z - anchorFront.transform.position.z) / (Camera.main.transform.position.z - anchorL.transform.position.z);
	}

	private void OnEnable()
	{
		TouchWatcher.onTouchRoadHandler += TouchWatcher_onTouchRoadHandler;
		TouchWatcher.onReleaseRoadHandler += TouchWatcher_onReleaseRoadHandler;	
	}

	void TouchWatcher_onReleaseRoadHandler (Vector3 point)
	{
		_isDraging = false;
	}

	private void OnDisable()
	{
		TouchWatcher.onReleaseRoadHandler -= TouchWatcher_onReleaseRoadHandler;
		TouchWatcher.onTouchRoadHandler -= TouchWatcher_onTouchRoadHandler;
	}

	void TouchWatcher_onTouchRoadHandler (Vector3 point)
	{
		_homePos = Camera.main.transform.position;
		_beginMousePosX = Input.mousePosition.x;
		_isDraging = true;
	}

	private void Update()
	{
		if (!_isDraging) return;

		// Example: with _distance 20, _screenDistance 400 and _factor 0.5, a pointer moved 100 px
		// left gives d = 100*20*0.5/400 = 2.5 world units to the right.
		float d = (_beginMousePosX - Input.mousePosition.x) * _distance * _factor / _screenDistance;
		Vector3 p = _homePos;
		p.x += d;

		if (p.x < _anchorL) p.x = _anchorL;
		else if (p.x > _anchorR) p.x = _anchorR; 

		Camera.main.transform.position = p;
	}
}
