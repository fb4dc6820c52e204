// Stand-in for NGUI's UIRoot: the top of the UI, scaled to the screen between two heights.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
	public int minimumHeight = 320;
	public int maximumHeight = 1536;
}
