/*
 * Owns the two forging panels: it opens them from the pool on show notifications, closes them on
 * hide notifications, and refreshes whichever is open when the backpack or hero data changes. When
 * the second panel opens, both panels slide so they sit side by side, with ForgingPanel on the
 * left. Either hide notification closes the second panel first, which slides the first one back,
 * and then closes the first. Each panel field is null while its panel is closed, and every helper
 * checks for that before using it.
 */
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using JZWLEngine;

public class EquipmentStrengthenMediator : Mediator
{
    private ForgingPanel _forgingPanel;
	private ForgingPanelReal _forgingPanelReal;

    public static new string NAME = "EquipmentStrengthenMediator";
    /// <summary>
    /// The data argument is not stored; the hero and slot come from notification bodies instead.
    /// </summary>
    public EquipmentStrengthenMediator(ItemGoods data) : base(NAME)
	{}

    public override void OnRegister()
    {}
	
	public override void OnRemove()
	{
	}
	
	public override IList<string> ListNotificationInterests()
	{
		var notificationInterests = new List<string>();
		notificationInterests.Add(EquipmentStrengthenNotes.STRENGTHEN_SHOW_FORGING_PANEL);
		notificationInterests.Add(EquipmentStrengthenNotes.STRENGTHEN_HIDE_FORGING_PANEL);
		notificationInterests.Add(EquipmentStrengthenNotes.STRENGTHEN_SHOW_FORGING_PANEL_REAL);
		notificationInterests.Add(EquipmentStrengthenNotes.STRENGTHEN_HIDE_FORGING_PANEL_REAL);
		notificationInterests.Add(EquipmentStrengthenNotes.STRENGTHEN_HERO_UPDATED);
		notificationInterests.Add(BackPackNotes.BACKPACK_UPDATE);
		notificationInterests.Add(EquipmentStrengthenNotes.STRENGTHEN_POP_FORGING_ITEM);
		notificationInterests.Add(EquipmentStrengthenNotes.STRENGTHEN_PUSH_FORGING_ITEM);
		return notificationInterests;
	}
	
	public override void HandleNotification(INotification notification)
	{
		switch (notification.Name) 
		{
			case EquipmentStrengthenNotes.STRENGTHEN_SHOW_FORGING_PANEL:
				_ShowForgingPanel(notification.Body as object[]);
				break;
			case EquipmentStrengthenNotes.STRENGTHEN_HIDE_FORGING_PANEL:
				// Both hide cases run in the same order. Closing the second panel first lets it
				// call MoveBack on the first panel while that field is still set.
				_HideForgingPanelReal();
				_HideForgingPanel();
				break;	
			case EquipmentStrengthenNotes.STRENGTHEN_SHOW_FORGING_PANEL_REAL:
				_ShowForgingPanelReal(notification.Body as object[]);
				break;
			case EquipmentStrengthenNotes.STRENGTHEN_HIDE_FORGING_PANEL_REAL:
				_HideForgingPanelReal();
				_HideForgingPanel();
				break;
			case BackPackNotes.BACKPACK_UPDATE:
				// Init() without arguments reloads the first panel for the hero and slot it
				// already holds.
				_UpdateForgingPanel();
				_UpdateForgingPanelReal();
				break;
			case EquipmentStrengthenNotes.STRENGTHEN_HERO_UPDATED:
				_UpdateForgingPanel();
				_UpdateForgingPanelReal(true);
				break;
			case EquipmentStrengthenNotes.STRENGTHEN_PUSH_FORGING_ITEM:
				_PushForgingItem((int)notification.Body);
				break;
			case EquipmentStrengthenNotes.STRENGTHEN_POP_FORGING_ITEM:
				_PopForgingItem((int)notification.Body);
				break;
			default:
				break;
		}
	}
	
	void _PopForgingItem (int index)
	{
		if (_forgingPanelReal != null) {
			_forgingPanelReal.Pop(index);
		}
	}
	
	void _PushForgingItem (int goodsId)
	{
		if (_forgingPanelReal != null) {
			_forgingPanelReal.Push(goodsId);	
		}
	}
	
	private void _UpdateForgingPanel()
	{
		if (_forgingPanel != null) {
			_forgingPanel.Init();
		}
	}
	
	private void _ShowForgingPanel(object[] args)
	{
		if (_forgingPanel == null) {
	        // The panel is fetched once and reused; later show notifications only re-run Init with
	        // the new hero id and slot in args.
	        GameObject o = Pool.Get("GUI_Forging_2", Scene.Instance.uiLayer2D);
			_forgingPanel = o.GetComponent<ForgingPanel>();
		}
					
    	_forgingPanel.Init(args);
	}
	
	private void _HideForgingPanel()
	{
		if (_forgingPanel != null) {
			_forgingPanel.ToClosePanel();
    	    _forgingPanel = null;		
		}
	}

	private void _ShowForgingPanelReal(object[] args)
	{
		// A second show while this panel is open does nothing, and that includes not pushing the
		// new args.
		if (_forgingPanelReal == null) {
	        GameObject o = Pool.Get("GUI_Forging_1", Scene.Instance.uiLayer2D);
			_forgingPanelReal = o.GetComponent<ForgingPanelReal>();
			
			// Example: widths 400 and 300 give total 730, max 400 and shift 165. From x 0 the
			// first panel slides to -165 and the second to 265, leaving a 30 unit gap.
			float totalWidth = _forgingPanel.width + _forgingPanelReal.width + 30;
			float maxWidth = Mathf.Max(_forgingPanel.width,_forgingPanelReal.width);
			float moveDistance = (totalWidth - maxWidth)/2;
			
			float startX = _forgingPanel.transform.localPosition.x - moveDistance;
				
			_forgingPanel.Move(0.3f, new Vector3(startX, 0, 0));
			_forgingPanelReal.Move(0.3f, new Vector3(startX + _forgingPanel.width + 30, 0, 0));
			
			_forgingPanelReal.Push((int)args[0],(int)args[1]);
		}
	}
	
	private void _HideForgingPanelReal()
	{
		if (_forgingPanelReal != null) {
			_forgingPanelReal.ToClosePanel();
			_forgingPanelReal = null;
			 if (_forgingPanel != null) {
				_forgingPanel.MoveBack();
			 }
		}
	}

	private void _UpdateForgingPanelReal(bool ifReset = false)
	{
		if (_forgingPanelReal != null) {
			_forgingPanelReal.UpdateContent();
		}
	}

}
