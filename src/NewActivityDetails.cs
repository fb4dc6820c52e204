/*
 * Shows one running activity: its name, optional description, date and countdown, condition,
 * progress text and reward rows, stacked vertically. UpdateContent fills the labels, hides
 * sections whose text is empty, rebuilds the reward rows and then repositions everything. Start
 * records each section's designed position and height, and _UpdatePosition shifts later sections
 * by how much the earlier ones grew or shrank against those values. A coroutine started in
 * OnEnable rebuilds the date text every second so the countdown keeps ticking.
 */
using UnityEngine;
using System.Collections;
using JZWLEngine.Managers;

public class NewActivityDetails : MonoBehaviour {
	#region Public Members
	public GameObject goActivityDesc;
	public GameObject goActivityContent;
	public GameObject goActivityDate;
	public GameObject goActivityProgress;
	public GameObject goRewards;

	public UILabel activityName;
	public UILabel activityDesc;
	public UILabel activityDate;
	public UILabel activityContentDesc;
	public UILabel activityProgressDesc;
	public PhalanxBox rewards;
	#endregion

	#region Getter & Setter
	/// <summary>
	/// Runtime state from the manager; progress, leftSeconds, receivedSeconds and pickedRewards are
	/// read from it.
	/// </summary>
	private NewActivityManager.GoingActivity _currentActivity;
	public NewActivityManager.GoingActivity currentActivity {
		get { return _currentActivity; }
		private set { _currentActivity = value; }
	}

	/// <summary>
	/// Static configuration for the same activity id, looked up in UpdateContent.
	/// </summary>
	private Activity _currentEntity;
	public Activity currentEntity {
		get { return _currentEntity; }
		private set { _currentEntity = value; }
	}
	#endregion

	#region MonoBehaviour Overrides
	void OnEnable () {
		// Unity stops a GameObject's coroutines when it is deactivated, so the countdown loop is
		// restarted every time the panel is enabled.
		StartCoroutine ("_CountDown");
	}

	void Start () {
		_InitPosition ();
	}
	#endregion
	
	#region Private Members
	private Vector3 _initActivityNameLocation;
	private Vector3 _initActivityDescLocation;
	private int _initActivityDescHeight;
	private Vector3 _initActivityDateLocation;
	private int _initActivityDateHeight;
	private Vector3 _initActivityContentDescLocation;
	private int _initActivityContentDescHeight;
	private Vector3 _initActivityProgressDescLocation;
	private int _initActivityProgressDescHeight;
	private Vector3 _initRewardsLocation;
	public int blankHeight;	// blank space height between sections
	#endregion

	#region Public Methods
	public void UpdateContent(NewActivityManager.GoingActivity down) {
		currentActivity = down;

		var config = NewActivityManager.instance.GetActivityCfg (down.id);
		currentEntity = config;

		activityName.text = config.activityName;

		if (string.IsNullOrEmpty (config.activityDesc)) {
			goActivityDesc.SetActive (false);
		} else {
			goActivityDesc.SetActive (true);
			activityDesc.text = config.activityDesc;
		}


		// Runs after both currentActivity and currentEntity are set, because the date text reads
		// both.
		_UpdateActivityDate ();

		if (string.IsNullOrEmpty (config.conditionDesc)) {
			goActivityContent.SetActive (false);
		} else {
			goActivityContent.SetActive (true);
			activityContentDesc.text = config.conditionDesc;
		}

		if (string.IsNullOrEmpty (config.progressDesc)) {
			goActivityProgress.SetActive (false);
		} else {
			goActivityProgress.SetActive (true);
			// progressDesc is a format string whose {0} receives the activity's current progress.
			activityProgressDesc.text = string.Format( config.progressDesc, down.progress);
		}

		_UpdateRewards ();

		// Must come last: it reads label heights after the new text is assigned and the activeSelf
		// flags just set.
		_UpdatePosition ();
	}
	#endregion

	#region Private Methods
	void _UpdateRewards () {
		// One reward row per configured tier; each row receives its index so it reads rewards[i].
		rewards.Reset (currentEntity.rewards.Length, 1, currentEntity.rewards.Length);

		for (int i = 0; i < rewards.items.Count; ++i) {
			rewards.items [i].GetComponent<NewActivityReward> ().UpdateContent(currentActivity, currentEntity, i);
		}
	}

	void _UpdateActivityDate () {
		var text = string.Empty;

		// Before UpdateContent has run (the coroutine may tick first), the label is simply set to
		// empty text.
		if (currentActivity == null || currentEntity == null) {
		} else {
			// With both time arrays empty, the date section is hidden and its label keeps its
			// previous text.
			if (currentEntity.startTime.Length <= 0 && currentEntity.endTime.Length <= 0) {
				goActivityDate.SetActive (false);
				return;
			}

			goActivityDate.SetActive (true);

			// The array length selects the format: 3 elements print elements 1 and 2, 4 elements
			// print elements 0 to 2 with the from-open key, and other lengths add nothing.
			switch(currentEntity.startTime.Length) {
			case 3:
				text += OTManager.Get ("new_activity_date", currentEntity.startTime[1].ToString (), currentEntity.startTime[2].ToString ());
				text += OTManager.Get ("new_activity_date_separator");
				break;
			case 4:
				text += OTManager.Get ("new_activity_date_from_open", currentEntity.startTime[0].ToString(), currentEntity.startTime[1].ToString(), currentEntity.startTime[2].ToString());
				text += OTManager.Get ("new_activity_date_separator");
				break;
			default:
				break;
			}
			
			switch(currentEntity.endTime.Length) {
			case 3:
				text += OTManager.Get ("new_activity_date_from_open", currentEntity.endTime[0].ToString(), currentEntity.endTime[1].ToString(), currentEntity.endTime[2].ToString());
				break;
			case 4:
				text += OTManager.Get ("new_activity_date_from_open", currentEntity.endTime[0].ToString(), currentEntity.endTime[1].ToString(), currentEntity.endTime[2].ToString());
				break;
			default:
				break;
			}

			// Remaining time is the server's leftSeconds minus the seconds elapsed since
			// receivedSeconds, clamped at zero; e.g. leftSeconds 3600, received at 1000 and now at
			// 1060 gives 3540.
			int leftSeconds = System.Math.Max(0, currentActivity.leftSeconds - ((int)TimeManager.instance.GetTimeInterval(0) - currentActivity.receivedSeconds));
			if (leftSeconds > 0) {
				// The four values returned fill the four placeholders of the countdown text; at
				// zero seconds no countdown line is added.
				var countDown = TimeManager.instance.CalculateCountDown(leftSeconds);

				text += "\n";
				text += OTManager.Get ("new_activity_date_count_down", countDown [0].ToString(), countDown [1].ToString(), countDown [2].ToString (), countDown [3].ToString ());
			}
		}
		activityDate.text = text;
	}
	IEnumerator _CountDown () {
		while (true) {
			yield return new WaitForSeconds(1f);
			_UpdateActivityDate();
		}
	}

	void _UpdatePosition () {
		// heightOffset is the total growth of the content above the current section; y coordinates
		// subtract it, so growth pushes later sections down. E.g. a description designed at 40
		// high that now measures 70 moves the date section down by 30.
		int heightOffset = 0;
		
		// A hidden description removes only its own height, without the blankHeight that the other
		// hidden sections also remove.
		heightOffset += (goActivityDesc.activeSelf ? activityDesc.height - _initActivityDescHeight : -_initActivityDescHeight);

		if (goActivityDate.activeSelf) {
			goActivityDate.transform.localPosition = new Vector3 {
				x = _initActivityDateLocation.x,
				y = _initActivityDateLocation.y - heightOffset,
				z = _initActivityDateLocation.z,
			};
			heightOffset += activityDate.height - _initActivityDateHeight;
		} else {
			// A hidden section is not moved; the sections below are pulled up by its height plus
			// blankHeight.
			heightOffset += -_initActivityDateHeight - blankHeight;
		}

		if (goActivityContent.activeSelf) {
			goActivityContent.transform.localPosition = new Vector3 {
				x = _initActivityContentDescLocation.x,
				y = _initActivityContentDescLocation.y - heightOffset,
				z = _initActivityContentDescLocation.z,
			};
			heightOffset += activityContentDesc.height - _initActivityContentDescHeight;
		} else {
			heightOffset += -_initActivityContentDescHeight - blankHeight;
		}

		if (goActivityProgress.activeSelf) {
			goActivityProgress.transform.localPosition = new Vector3 {
				x = _initActivityProgressDescLocation.x,
				y = _initActivityProgressDescLocation.y - heightOffset,
				z = _initActivityProgressDescLocation.z,
			};
			heightOffset += activityProgressDesc.height - _initActivityProgressDescHeight;
		} else {
			heightOffset += -_initActivityProgressDescHeight - blankHeight;
		}

		// The rewards block is always placed, using the offset summed over all sections above it.
		goRewards.transform.localPosition = new Vector3 {
			x = _initRewardsLocation.x,
			y = _initRewardsLocation.y - heightOffset,
			z = _initRewardsLocation.z,
		};
	}

	/// <summary>
	/// Captures the layout as designed; _UpdatePosition computes every offset from these values.
	/// </summary>
	void _InitPosition () {
		_initActivityDescLocation = goActivityDesc.transform.localPosition;
		_initActivityDescHeight = activityDesc.height;
		_initActivityDateLocation = goActivityDate.transform.localPosition;
		_initActivityDateHeight = activityDate.height;
		_initActivityContentDescLocation = goActivityContent.transform.localPosition;
		_initActivityContentDescHeight = activityContentDesc.height;
		_initActivityProgressDescLocation = goActivityProgress.transform.localPosition;
		_initActivityProgressDescHeight = activityProgressDesc.height;
		_initRewardsLocation = goRewards.transform.localPosition;
	}
	#endregion
}
