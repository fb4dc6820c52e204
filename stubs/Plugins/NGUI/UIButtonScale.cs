// Stand-in for NGUI's UIButtonScale: scales a button while hovered or pressed; nothing is drawn.
using UnityEngine;

public class UIButtonScale : MonoBehaviour
{
}
