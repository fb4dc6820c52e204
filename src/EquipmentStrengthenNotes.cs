/*
 * Notification names shared by the forging panels, mediator, command and proxy. PureMVC routes
 * notifications by string equality, so each value must be unique among the notes a listener
 * subscribes to. Senders and listeners must use the same constant for a message to arrive.
 */
using UnityEngine;
using JZWLEngine.Managers.Helper;

public class EquipmentStrengthenNotes
{
	#region Notes
	
	public const string STRENGTHEN_SHOW_FORGING_PANEL			    	= "STRENGTHEN_SHOW_FORGING_PANEL";
	public const string STRENGTHEN_HIDE_FORGING_PANEL					= "STRENGTHEN_HIDE_FORGING_PANEL";
	public const string STRENGTHEN_SHOW_FORGING_PANEL_REAL 				= "STRENGTHEN_SHOW_FORGING_PANEL_REAL";
	public const string STRENGTHEN_HIDE_FORGING_PANEL_REAL 				= "STRENGTHEN_HIDE_FORGING_PANEL_REAL";
	public const string STRENGTHEN_FORGE							  	= "STRENGTHEN_FORGE";
	public const string STRENGTHEN_EQUIP							  	= "STRENGTHEN_EQUIP";
	public const string STRENGTHEN_CLICKED_STRENGTHEN_SLOT				= "STRENGTHEN_CLICKED_STRENGTHEN_SLOG";
	public const string STRENGTHEN_HERO_UPDATED							= "STRENGTHEN_HERO_UPDATED";
	public const string STRENGTHEN_EQUIPMENT_FORGING_SUCCESS			= "STRENGTHEN_EQUIPMENT_FORGING_SUCCESS";
	public const string STRENGTHEN_EQUIPMENT_FORGING_FAILED				= "STRENGTHEN_EQUIPMENT_FORGING_FAILED";
	/// <summary>
	/// The body is an int goods id, passed to the second panel's Push.
	/// </summary>
	public const string STRENGTHEN_PUSH_FORGING_ITEM				    = "STRENGTHEN_PUSH_FORGING_ITEM";
	/// <summary>
	/// The body is an int index, passed to the second panel's Pop.
	/// </summary>
	public const string STRENGTHEN_POP_FORGING_ITEM				        = "STRENGTHEN_POP_FORGING_ITEM";
	#endregion
}
