/*
 * Shows one guild from a search result and, through its button, sends a join or cancel-join
 * notification depending on whether this row is marked as applying. IsClicked blocks repeat
 * clicks. It is cleared by AfterJoinComplete or AfterCancelJoinComplete, which also switch the
 * button text.
 */
using UnityEngine;
using JZWLEngine.Managers;
using PureMVC.Patterns;

public class GuildListitem : MonoBehaviour
{
	/// <summary>
	/// Cap on pending applications, checked against the parent's appliedGuildIds.
	/// </summary>
	public const int MAX_APPLIED_NUM = 3;
	public const int ONE_DAY_SECONDS = 86400;
	public UILabel guildFullLabel;
	public UILabel guildName;
    public UILabel guildIdLabel;
	public UILabel guildMember;
	public UIButton btn;
	public UILabel btnLabel;
	public UILabel power;

	private long _guildId;
	private bool _isApplying;
	private bool _isClicked= false;

	private int _guildNum;
	private GuildEnterPanel _parent;

	// Use this for initialization
	void Start ()
	{
		Pool.GetComponent<UIEventListener>(btn).onClick += _OnClickBtn;
	}

	private void _OnClickBtn(GameObject go)
	{
		// With 3 pending applications, joining another guild is blocked with a notify, while
		// cancelling an existing application still passes.
		if(_parent.appliedGuildIds.Count >= MAX_APPLIED_NUM && !_isApplying)
		{
			GameObject ntObj = Pool.Get("GUI_Notify", Scene.Instance.uiLayer2D);
            ntObj.GetComponent<Notify>().SetNotify(OTManager.Get("apply_guild_num_limit"));
			return;
		}

		// Ignores clicks while a request is outstanding, until one of the After… methods resets
		// the flag.
		if(!IsClicked)
		{
			IsClicked = true;

			if (_isApplying)
			{
				_CancelJoin();
			} else
			{
				_Join();
			}
		}
		
	}

	private void _Join()
	{
		Facade.Instance.SendNotification(GuildNotes.JOIN_GUILD, _guildId);
	}

	private void _CancelJoin()
	{
		Facade.Instance.SendNotification(GuildNotes.CANEL_JOIN_GUILD, _guildId);
	}

	public void AddGuildBaseInfo(NetProtocol.Search_guildDown data, GuildEnterPanel parent)
	{
		_parent = parent;
		guildName.text = data.guild_name;
		guildIdLabel.text = data.guild_id.ToString();
		_guildNum = data.member_count;
		guildMember.text = _guildNum + "/" + 25;
		_guildId = data.guild_id;
        power.text = data.power.ToString();

        // A guild with 25 or more members shows the full label.
        guildFullLabel.gameObject.SetActive(_guildNum >= 25);

	}

	public void AfterJoinComplete()
	{
		SetApplyingBtn();
		_isClicked = false;
	}

	public void AfterCancelJoinComplete()
	{
		SetJoinBtn();
		_isClicked = false;
	}

	public void SetApplyingBtn()
	{
		_isApplying = true;
		btnLabel.text = OTManager.Get("applying_str");
	}

	public void SetJoinBtn()
	{
		_isApplying = false;
		btnLabel.text = OTManager.Get("apply_join_guild_str");
		// Full guilds (25 or more members) have the join button hidden.
		if (_guildNum >= 25)
		{
			btn.gameObject.SetActive(false);		
		}
		else
		{
			btn.gameObject.SetActive(true);
		}
	}

	public long guildId
	{
		get { return _guildId; }
	}

	public bool IsClicked
	{
		get { return _isClicked; }
		set	{ _isClicked = value; }
	}
}
