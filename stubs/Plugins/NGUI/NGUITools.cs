// Stand-in for NGUI's NGUITools: helpers for building the UI hierarchy.
using UnityEngine;

public static class NGUITools
{
	/// <summary>
	/// Instantiates the prefab under the parent, keeping the prefab's local position, rotation and
	/// scale and its name.
	/// </summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab, bool undo)
	{
		GameObject go = (GameObject)Object.Instantiate(prefab);
		go.name = prefab.name;
		if (parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = prefab.transform.localPosition;
			t.localRotation = prefab.transform.localRotation;
			t.localScale = prefab.transform.localScale;
			go.layer = parent.layer;
		}
		return go;
	}

	/// <summary>
	/// The component on the object or its nearest parent holding one, or null.
	/// </summary>
	public static T FindInParents<T>(GameObject go) where T : Component
	{
		if (go == null) return null;
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			T comp = t.GetComponent<T>();
			if (comp != null) return comp;
		}
		return null;
	}
}
