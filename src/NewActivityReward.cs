/*
 * One reward tier row in the activity details. UpdateContent reads tier idx of the config and
 * stores the activity id and the tier's required progress. It shows either the claim button or the
 * claimed flag, enables claiming only when progress has reached the requirement, and fills one
 * icon per goods spec. Clicking claim sends CLAIM_REWARDS with the activity id and that required
 * progress.
 */
using UnityEngine;
using PureMVC.Patterns;

public class NewActivityReward : MonoBehaviour {
	#region Public Members
	public UIButton claimBtn;
	public UISprite claimedFlag;
	public UILabel descLabel;
	public PhalanxBox rewards;
	#endregion

	#region MonoBehaviour Overrides
	void Start () {
		Pool.GetComponent<UIEventListener> (claimBtn).onClick += _OnClickClaimBtn;
	}

	void OnDestroy () {
		Pool.GetComponent<UIEventListener> (claimBtn).onClick -= _OnClickClaimBtn;
	}
	#endregion

	#region Getter & Setter
	private bool _isClaimed;
	public bool isClaimed {
		get { return _isClaimed; }
		private set { _isClaimed = value; }
	}

	private int _activityId;
	public int activityId {
		get { return _activityId; }
		private set { _activityId = value; }
	}

	private int _progress;	// progress requirement to claim this reward.
	public int progress {
		get { return _progress; }
		private set { _progress = value; }
	}
	#endregion
	
	#region Private Methods
	public void UpdateContent (NewActivityManager.GoingActivity activity, Activity entity, int idx) {
		activityId = activity.id;
		progress = entity.rewards [idx].progress;

		var thisRewards = entity.rewards [idx];

		// reward desc
		descLabel.text = string.Format(entity.rewardsDesc, thisRewards.progress);

		// claimed status
		if (activity.pickedRewards.Exists (e => {return e == thisRewards.progress;})) {
			claimBtn.gameObject.SetActive(false);
			claimedFlag.gameObject.SetActive(true);
		} else {
			claimBtn.gameObject.SetActive(true);
			claimedFlag.gameObject.SetActive(false);
		}

		// For example, progress 5 against a requirement of 5 enables the button; the enabled state
		// is set even when the button is hidden.
		if (activity.progress >= this.progress) {
			UIUtil.SetButtonColor(claimBtn, Color.white);
			claimBtn.isEnabled = true;
		} else {
			UIUtil.SetButtonColor(claimBtn, UIUtil.GrayColor);
			claimBtn.isEnabled = false;
		}
		
		// hide claim btn, if isClaimedOnce
		if (entity.rewardsType != 1 && entity.rewardsType != 4 && entity.rewardsType != 6) {
			claimBtn.gameObject.SetActive(false);
			claimedFlag.gameObject.SetActive(false);
		}

		rewards.Reset (1, thisRewards.items.Length, thisRewards.items.Length);
		for (int i = 0; i < rewards.items.Count; ++i) {
			rewards.items [i].GetComponent<NewActivityRewardItem> ().UpdateContent (thisRewards.items [i]);
		}
	}
	#endregion

	#region Event Handler
	void _OnClickClaimBtn (GameObject go) {
		// Payload order is the activity id first, then the tier's progress threshold.
		Facade.Instance.SendNotification ("CLAIM_REWARDS", new int[] {activityId, progress});
	}
	#endregion
}
