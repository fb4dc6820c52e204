using System;
using System.Collections.Generic;
using UnityEngine;
using JZWLEngine.Util;

[Serializable]
public class CameraData
{
	[Serializable]
	public enum Type
	{
		Town,
		Book,
		Dota,
		Login
	}

	public Type type;
	public float fieldOfView = 60f;
	public float nearClipPlane;
	public float farClipPlane;
	public Vector3 position;
	public Vector3 rotation;
	public List<GameObject> activeObjects;
	public List<GameObject> inactiveObjects;
}

public class CameraControl : MonoBehaviour
{
	public static CameraControl instance { get { return _instance; } }

	public List<GameObject> activeObjects;
	public List<GameObject> inactiveObjects;
	public List<CameraData> cameraData;

	public CameraDrag dragger;

	private static CameraControl _instance;

	/// <summary>
	/// The first copy registers and survives scene loads. Later copies destroy only this component
	/// and leave their GameObject alive.
	/// </summary>
	private void Awake()
	{
		if(_instance == null)
		{
			_instance = this;
			DontDestroyOnLoad(this);
		}
		else
		{
			Destroy(this);
		}
	}

	/// <summary>
	/// Find returns null when no preset has this type, and the next line then throws. Each preset's
	/// two object lists must be non-null.
	/// </summary>
	public void Change(CameraData.Type type)
	{
		var data = cameraData.Find(d =>{ return d.type == type; });

		Camera.main.fieldOfView = data.fieldOfView;
		Camera.main.nearClipPlane = data.nearClipPlane;
		Camera.main.farClipPlane = data.farClipPlane;
		Camera.main.transform.localPosition = data.position;
		Camera.main.transform.localEulerAngles = data.rotation;

		data.activeObjects.ForEach( o =>{ o.SetActive(true); } );
		data.inactiveObjects.ForEach( o =>{ o.SetActive(false); } );

		// Horizontal dragging is allowed only with the Town preset; every other preset disables
		// it.
		dragger.enabled = (type == CameraData.Type.Town);
	}
}
