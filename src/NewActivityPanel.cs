/*
 * Panel listing the current activities in a menu column beside a details view. _Init hides the
 * body, hooks the close button and the manager's update event, then asks for the list through a
 * notification. Each update event shows the body, rebuilds the menus, restores the previous
 * selection by activity id and refreshes the details. Clicking a menu makes it current, scrolls
 * the details back to the top and refreshes them; _Dispose removes both listeners.
 */
using UnityEngine;
using JZWLEngine.Managers;
using PureMVC.Patterns;

public class NewActivityPanel : Panel {
	#region Public Members
	public UIButton closeBtn;	// Close this panel
	public PhalanxBox menus;
	public NewActivityDetails details;
	public UIScrollView mainView;
	#endregion

	#region Getter && Setter
	private NewActivityMenu _currentActivityMenu;
	public NewActivityMenu currentActivityMenu {
		get { return _currentActivityMenu; }
		set { _currentActivityMenu = value; }
	}
	#endregion

	#region Panel Overrides
	protected override void _Init () {
		base._Init ();
		// The body stays hidden until the first update event arrives with data.
		HideBody ();
		currentActivityMenu = null;

		// Init
		Pool.GetComponent<UIEventListener> (closeBtn).onClick += _OnClickCloseBtn;
		// Subscribed before the list request is sent, so the resulting update event is not missed.
		EventManager.instance.AddEventListener<System.Action> (NewActivityManager.instance, "EVENT_UPDATE_NEW_ACTIVITY", _OnActivityUpdated, false, false);
		Facade.Instance.SendNotification ("GET_NEW_ACTIVITY_LIST");
	}

	protected override void _Dispose () {
		Pool.GetComponent<UIEventListener> (closeBtn).onClick -= _OnClickCloseBtn;
		EventManager.instance.RemoveEventListener<System.Action> (NewActivityManager.instance, "EVENT_UPDATE_NEW_ACTIVITY", _OnActivityUpdated);
		base._Dispose ();
	}
	#endregion

	#region Private Methods
	void _UpdateMenuPortion () {
		menus.Reset (NewActivityManager.instance.activityList.Count, 1, NewActivityManager.instance.activityList.Count);
		
		// The selected activity id is read before the rebuild, with 0 meaning nothing was
		// selected.
		var currentId = null == currentActivityMenu ? 0 : currentActivityMenu.currentActivity.id;
		// Cleared so a menu item reused for another activity is not kept as the selection.
		currentActivityMenu = null;

		for (var i = 0; i < menus.items.Count; ++i) {
			menus.items [i].GetComponent<NewActivityMenu> ().UpdateContent (NewActivityManager.instance.activityList [i], _OnClickActivityBtn);

			if (currentId == NewActivityManager.instance.activityList[i].id) {
				currentActivityMenu = menus.items [i].GetComponent<NewActivityMenu>();
			}
		}

		// Select current menu
		if (menus.items.Count > 0 && null == currentActivityMenu) {
			// If the old selection is gone, the first menu is selected; with an empty list it
			// stays null and the details are not updated.
			currentActivityMenu = menus.items[0].GetComponent<NewActivityMenu>();
		}
	}
	
	void _UpdateMainPortion () {
		if (null != currentActivityMenu) {
			_UpdateMainPortion (currentActivityMenu.currentActivity);
		}
	}

	void _UpdateMainPortion (NewActivityManager.GoingActivity down) {
		foreach (var item in menus.items) {
			// Exactly one item, the current menu, is shown focused.
			if (item == currentActivityMenu.gameObject) {
				item.GetComponent<NewActivityMenu>().UpdateFocuStatus(true);
			} else {
				item.GetComponent<NewActivityMenu>().UpdateFocuStatus(false);
			}
		}

		this.details.GetComponent<NewActivityDetails> ().UpdateContent (down);
	}
	#endregion

	#region Event Handler
	void _OnActivityUpdated () {
		ShowBody ();
		_UpdateMenuPortion ();
		_UpdateMainPortion ();
	}

	void _OnClickCloseBtn (GameObject go) {
		Facade.Instance.SendNotification ("HIDE_NEW_ACTIVITY_PANEL");
	}

	void _OnClickActivityBtn (NewActivityMenu menu) {
		currentActivityMenu = menu;

		// Move Down Scroll View back to base position
		this.mainView.ResetPosition ();
		_UpdateMainPortion (menu.currentActivity);
	}
	#endregion
}
