// Stand-in for NGUI's TweenAlpha: tweens the alpha of the object's widget, or else its panel.
using UnityEngine;

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	public float value
	{
		get
		{
			UIWidget widget = GetComponent<UIWidget>();
			if (widget != null) return widget.alpha;
			UIPanel panel = GetComponent<UIPanel>();
			return panel != null ? panel.alpha : 1f;
		}
		set
		{
			UIWidget widget = GetComponent<UIWidget>();
			if (widget != null)
			{
				widget.alpha = value;
				return;
			}
			UIPanel panel = GetComponent<UIPanel>();
			if (panel != null) panel.alpha = value;
		}
	}

	protected override void OnUpdate(float factor)
	{
		value = Mathf.Lerp(from, to, factor);
	}

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha comp = Begin<TweenAlpha>(go, duration);
		comp.from = comp.value;
		comp.to = alpha;
		FinishIfInstant(comp);
		return comp;
	}
}
