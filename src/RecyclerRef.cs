/*
 * A ScriptableObject asset that stores a plain list of names.
 */
using System.Collections.Generic;
using UnityEngine;

public class RecyclerRef : ScriptableObject {

	public List<string> names = new List<string> ();
}
