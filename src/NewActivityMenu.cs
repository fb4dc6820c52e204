/*
 * One clickable entry in the activity list: it shows the activity name, keeps the runtime activity
 * and forwards clicks to the callback given in UpdateContent. UpdateFocuStatus tints the button
 * gray for the selected entry and white for the others.
 */
using UnityEngine;

public class NewActivityMenu : MonoBehaviour {
	#region Public Members
	public UILabel activityNameLabel;
	#endregion

	#region Public Methods
	public delegate void OnClickCallback(NewActivityMenu menu);
	#endregion

	#region Getter & Setter
	private OnClickCallback _callback;
	public OnClickCallback callback {
		get { return _callback; }
		private set { _callback = value; }
	}

	private NewActivityManager.GoingActivity _currentActivity;
	public NewActivityManager.GoingActivity currentActivity {
		get { return _currentActivity; }
		private set { _currentActivity = value; }
	}
	#endregion

	#region MonoBehaviour Overrides
	void Start () {
		// Subscribed in Start and removed in OnDestroy, so the pair stays balanced for the
		// object's lifetime.
		Pool.GetComponent<UIEventListener> (this).onClick += _OnClickThis;
	}

	void OnDestroy () {
		Pool.GetComponent<UIEventListener> (this).onClick -= _OnClickThis;
	}
	#endregion
	
	#region Private Methods
	/// <summary>
	/// Callback and activity are stored before the config lookup, so an entry whose config is
	/// missing keeps its old label but still reports clicks with the right activity.
	/// </summary>
	public void UpdateContent (NewActivityManager.GoingActivity down, OnClickCallback callback = null) {
		this.callback = callback;
		currentActivity = down;

		var activityEntity = NewActivityManager.instance.GetActivityCfg (down.id);
		if (activityEntity == null) {
			return;
		}

		// fill in Menus
		activityNameLabel.text = activityEntity.activityName;
	}

	public void UpdateFocuStatus (bool ifFocued) {
		if (ifFocued) {
			// The button is disabled while the gray color is applied and then re-enabled, so the
			// focused entry stays clickable.
			this.GetComponent<UIButton>().isEnabled = false;
			UIUtil.SetButtonColor(this.gameObject.GetComponent<UIButton>(), Color.gray);
			this.GetComponent<UIButton>().isEnabled = true;
		} else {
			UIUtil.SetButtonColor(this.gameObject.GetComponent<UIButton>(), Color.white);
		}
	}
	#endregion

	#region Event Handler
	void _OnClickThis (GameObject go) {
		Audio.PlayClickOk ();
		// Callback to get things done
		if (callback != null) {
			callback(this);
		}
	}
	#endregion
}
