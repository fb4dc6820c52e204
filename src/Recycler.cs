/*
 * Pool-aware base: isPooled decides keep-or-destroy; Recycle returns this object.
 */
using UnityEngine;

public class Recycler : MonoBehaviour {
	
	[System.NonSerialized]
	public bool isPooled = false;
	
	protected void Recycle () {
		Pool.Recycle (gameObject);
	}
}
