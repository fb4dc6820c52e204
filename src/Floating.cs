/*
 * Makes an object drift randomly around a point one radius above its starting local position.
 * Every period, drawn between periodRange.x and periodRange.y seconds, a new target is picked
 * inside a circle of that radius in the XY plane, and SmoothDamp eases toward it.
 */
using UnityEngine;
using System.Collections.Generic;

public class Floating : MonoBehaviour
{
	public Vector2 periodRange = new Vector2 (0.2f, 0.4f);
	float period;
	float time;
	public float radius = 0.3f;
	Vector3 anchorPos;
	Vector3 targetPos;
	Vector3 velocity = Vector3.zero;

	void Start ()
	{
		List<Floating> fs = new List<Floating> (GetComponents<Floating> ());
		foreach (Floating f in fs) {
			if (f != this) {
				Destroy (this);
				return;
			}
		}
		anchorPos = transform.localPosition + Vector3.up * radius;
		Reset ();
	}

	void Reset ()
	{
		time = 0;
		period = Random.Range (periodRange.x, periodRange.y);
		Vector2 point = Random.insideUnitCircle * radius;
		targetPos = new Vector3 (point.x, point.y, 0) + anchorPos;
	}

	void Update ()
	{
		time += Time.deltaTime;
		transform.localPosition = Vector3.SmoothDamp (transform.localPosition, targetPos, ref velocity, period);
		if (time > period) {
			Reset ();
		}
	}
}
