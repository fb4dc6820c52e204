/*
 * A material slot that sets its icon and grade-coloured frame, and can tween its transform from
 * one given transform to another.
 */
using UnityEngine;
using PureMVC.Patterns;
using JZWLEngine;

public class SelectMaterial : MonoBehaviour
{
	#region Properties
		
	public UISprite imgIcon;
	public UISprite imgFrame;
	public TweenTransform tweenTs;
	#endregion
		
	public void UpdateSelectMaterial(string icon,int grade)
	{
		imgIcon.spriteName = icon;
		imgFrame.color = ItemManager.instance.GetEquipColor(grade);
	}
	
	public void PlayTween(Transform from, Transform to)
	{
		tweenTs.from = from;
		tweenTs.to = to;
		tweenTs.PlayForward();
	}
}
