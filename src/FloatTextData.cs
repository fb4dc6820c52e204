/*
 * Per-type inspector settings for floating text: fade style, scale, colour and optional gradient
 * colour.
 */
using UnityEngine;

[System.Serializable]
public class FloatTextData {
	public FloatTextType type;
	public bool useGradient = false;
	public FloatTextFX.FadeType fadeType;
	public Vector3 scale = Vector3.one;
	public Color color = Color.white;
	public Color color2 = Color.white;
}
