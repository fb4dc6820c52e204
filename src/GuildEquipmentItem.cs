/*
 * Shows an equipment icon; equipmentInfo sets a fixed sprite name.
 */
using UnityEngine;  

public class GuildEquipmentItem : MonoBehaviour 
{
	public UISprite icon;
	public int 		equipment;
	public void equipmentInfo(long equipmentId)
	{
		icon.spriteName = "80002";

	}
}
