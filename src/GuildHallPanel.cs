/*
 * Drives the guild hall screen, filling its labels from GuildManager's guild, chairman and
 * own-member data. On init it wires click handlers and subscribes to two GuildManager events. It
 * then sends notifications asking for the member list and, for offices below 3, the applicant
 * list. A member-update event repaints the panel through UpdateContent, and an applicant event
 * shows or hides the pending-applications flag. The buttons open other pooled panels or send
 * PureMVC notifications, and the member and applicant buttons share one cached GuildMemberPanel.
 * _Dispose removes the same listeners and click handlers that _Init added.
 */
using UnityEngine;
using System.Collections.Generic;
using JZWLEngine.Managers;
using PureMVC.Patterns;

public class GuildHallPanel : Panel
{
	public UIButton btnClose;
	public UIButton btnWebClose;
	public UILabel guildName;
	public UILabel guildId;
	public UILabel guildMember;
	public UILabel winning;
	public UILabel chairman;
	public UILabel fightingPower;
	public UILabel editor;
	public UIButton editorBtn;
	public UIButton memberListBtn;
	public UIButton applierListBtn;
	public UISprite appliedFlagSprite;
	public UIButton changeChirm;
	public UILabel rankLabel;
	public UIButton rankListBtn;
    public UIInput inputEditor;
    public UIButton editBtn;
    public UILabel editBtnLabel;

    private bool _isEditing = false;

    /// <summary>
    /// Cached member list panel, created from the pool by the member or applicant button on first
    /// use and closed by HideAll.
    /// </summary>
    private GuildMemberPanel _guildMemberPanel;

    public GuildMemberPanel guildMemberPanel
    {
        get { return _guildMemberPanel; }
        set { _guildMemberPanel = value; }
    }

    protected override void _Init()
    {
        // Paints whatever GuildManager already holds; the GUILD_UPDATE_MEMBERS listener registered
        // below repaints when that event is raised.
        UpdateContent();
        _AddButtonEvents();
        EventManager.instance.AddEventListener(GuildManager.instance, "GUILD_UPDATE_MEMBERS", UpdateContent);
        EventManager.instance.AddEventListener(GuildManager.instance, "GUILD_APPLIED_MEMEBER_DATA", OnUpdateAppliedMember);
        Facade.Instance.SendNotification(GuildNotes.GUILD_MEMEBERS, GuildManager.instance.oneselfData.guildId);
        // Offices 0 to 2 count as ranks with rights over applicants, the same threshold
        // UpdateContent (office > 2) and _OnClickApplierListBtn use.
        if (GuildManager.instance.oneselfData.office < 3)
        {
            Facade.Instance.SendNotification(GuildNotes.GET_APPLIED_MEMBER);
        }
    }

    /// <summary>
    /// Notice text as last loaded from GuildData, compared in _OnClickEditor to reject saving an
    /// unchanged notice.
    /// </summary>
    private string _oldNoticeStr = string.Empty;

    /// <summary>
    /// Only the length of the applicant list matters: with 2 applicants the flag shows, with 0 it
    /// hides. For offices 3 and above the flag is left as it was.
    /// </summary>
    private void OnUpdateAppliedMember(params object[] args)
    {
        if (GuildManager.instance.oneselfData.office < 3)
        {
            // If args[0] is not a List<object[]>, the cast yields null and reading Count throws.
            List<object[]> appliedListData = args[0] as List<object[]>;
            if (appliedListData.Count > 0)
            {
                appliedFlagSprite.gameObject.SetActive(true);
            }
            else
            {
                appliedFlagSprite.gameObject.SetActive(false);
            }
        }
    }

    public void HideAll()
    {
        if (_guildMemberPanel != null)
        {
            _guildMemberPanel.ToClosePanel();
        }
    }

    /// <summary>
    /// The params signature lets this double as an event listener, and its args are ignored. The
    /// applicant flag is reset to hidden on every call, so after a member update it stays off until
    /// the next applicant event.
    /// </summary>
    public void UpdateContent(params object[] args)
    {
        appliedFlagSprite.gameObject.SetActive(false);
        editor.enabled = true;

        if (GuildManager.instance.GuildData != null)
        {
            guildName.text = GuildManager.instance.GuildData.guild_name;
            guildId.text = GuildManager.instance.GuildData.guild_id.ToString();
            // Capacity is fixed at 25, the same figure GuildListitem uses for its full check, so
            // 12 members shows "12/25".
            guildMember.text = GuildManager.instance.GuildData.member_count + "/" + 25;
            fightingPower.text = GuildManager.instance.GuildData.power.ToString();
            editor.text = GuildManager.instance.GuildData.notice;
            _oldNoticeStr = editor.text;
            // A rank of 0 or below shows the localized "guild_none" text instead of a number.
            rankLabel.text = GuildManager.instance.GuildData.rank <= 0 ? OTManager.Get("guild_none") : GuildManager.instance.GuildData.rank.ToString();
            winning.text = GuildManager.instance.GuildData.win.ToString();
        }
        if (GuildManager.instance.ChairmanData != null)
        {
            chairman.text = GuildManager.instance.ChairmanData.player_name;
        }

        // Offices above 2 lose both notice-edit buttons and see the applicant button grayed. The
        // button still receives clicks, which _OnClickApplierListBtn answers with a lack-of-right
        // hint.
        if ((byte)GuildManager.instance.oneselfData.office > 2)
        {
            editorBtn.gameObject.SetActive(false);
            editBtn.gameObject.SetActive(false);
            UIUtil.SetButtonColor(applierListBtn, UIUtil.GrayColor);
        }
        else
        {

            editorBtn.gameObject.SetActive(true);
            editBtn.gameObject.SetActive(true);
            UIUtil.SetButtonColor(applierListBtn, Color.white);
        }
        if (GuildManager.instance.IsChairman)
        {
            changeChirm.gameObject.SetActive(true);
        }
        else
        {
            changeChirm.gameObject.SetActive(false);
        }
    }

    protected override void _Dispose()
    {
        // Removes exactly the delegates _Init added, so each list here must be kept in step with
        // its counterpart there.
        _RemoveButtonEvents();
        EventManager.instance.RemoveEventListener(GuildManager.instance, "GUILD_UPDATE_MEMBERS", UpdateContent);
        EventManager.instance.RemoveEventListener(GuildManager.instance, "GUILD_APPLIED_MEMEBER_DATA", OnUpdateAppliedMember);
    }

    private void _OnUpdatePlayer(params object[] args)
    {
    }

    private void OnClosePanel(GameObject go)
    {
        Audio.PlayClickClose();
        ToClosePanel();
    }

    private void _PlayClickBtnSound()
    {
        Audio.PlayClickOk();
    }


    private void _OnClickBtnRank(GameObject go)
    {
        _PlayClickBtnSound();
        Pool.Get("GUI_GuildRankList", Scene.Instance.uiLayer2D);
    }

	
	private void _OnClickBtnContribution(GameObject go)
    {
        _PlayClickBtnSound();
        Pool.Get("GUI_GuildDonateResPanel", Scene.Instance.uiLayer2D);
    }


	// Change Public Notice
    private void _OnClickEditor(GameObject go)
    {
        _PlayClickBtnSound();

        // The editor label holds the notice being edited, so matching the loaded text means there
        // is nothing new to save.
        if (_oldNoticeStr == editor.text)
        {
            Hint.Show(OTManager.Get("guild_notice_is_not_changed"));
            return;
        }

        // The limit is 100 characters: a 101-character notice shows a notify, with "100" filled
        // into the message, and stops.
        if (editor.text.Length > 100)
        {
            GameObject ntObj = Pool.Get("GUI_Notify", Scene.Instance.uiLayer2D);
            ntObj.GetComponent<Notify>().SetNotify(OTManager.Get("guild_notice_num_limit", "100"));
            return;
        }
        GameObject obj = Pool.Get("GUI_Alert", Scene.Instance.uiLayer2D);
        // The save notification is sent only if the alert is confirmed. The lambda reads
        // editor.text at confirm time, not at click time.
        obj.GetComponent<Alert>().SetAlertInfo(OTManager.Get("guild_if_save_guild_notice"), () =>
        {
            Facade.Instance.SendNotification(GuildNotes.PUBLIC_NOTICE, editor.text);
        });
    }

    public void _OnClickMemberListBtn(GameObject go)
	{
		_PlayClickBtnSound();
		// Created on the first click, then reused by this and the applicant button.
		if (_guildMemberPanel == null)
		{
			_guildMemberPanel = Pool.Get("GUI_GuildMemberListPanel", Scene.Instance.uiLayer2D).GetComponent<GuildMemberPanel>();				
		}
		_guildMemberPanel.UpdateGuildMemberList();
        this.gameObject.SetActive(false);
	}

	private void _OnClickApplierListBtn(GameObject go)
	{
		_PlayClickBtnSound();


		// Rights are checked again here because non-officers still reach this handler through the
		// grayed button.
		if(GuildManager.instance.oneselfData.office < 3)
		{
			if (_guildMemberPanel == null)
			{
				_guildMemberPanel  = Pool.Get("GUI_GuildMemberListPanel", Scene.Instance.uiLayer2D).GetComponent<GuildMemberPanel>();				
			}

			_guildMemberPanel.UpdateGuildApplierList();
	        this.gameObject.SetActive(false);
		}
		else
		{
			Hint.Show(OTManager.Get("guild_lack_of_right"));
		}

	}

	private void _OnClickTransferBtn(GameObject go)
	{
		_PlayClickBtnSound();
		Pool.Get("GUI_TransferOwnerPanel", Scene.Instance.uiLayer2D);
	}

	public void OnClickExitGuild()
	{
		_PlayClickBtnSound();
		Facade.Instance.SendNotification(GuildNotes.QUIT_GUILD);
	}

	private void _OnSelectEditor(GameObject go)
	{
	}

	// ADD BUTTON'S EVENT
	private void _AddButtonEvents()
	{
		Pool.GetComponent<UIEventListener>(btnClose).onClick += OnClosePanel;
		Pool.GetComponent<UIEventListener>(editorBtn).onClick += _OnClickEditor;
		// The editor label also gets a listener, but its handler has an empty body.
		Pool.GetComponent<UIEventListener>(editor).onClick += _OnSelectEditor;
		Pool.GetComponent<UIEventListener>(memberListBtn).onClick += _OnClickMemberListBtn;
		Pool.GetComponent<UIEventListener>(applierListBtn).onClick += _OnClickApplierListBtn;
		Pool.GetComponent<UIEventListener>(changeChirm).onClick += _OnClickTransferBtn;
		Pool.GetComponent<UIEventListener>(rankListBtn).onClick += _OnClickBtnRank;
        Pool.GetComponent<UIEventListener>(editBtn).onClick += _OnClickBtnEdit;

        // A Unity object tests false when unassigned, so the web close button is hidden only if
        // one is set; the regular close button is always shown.
        if (btnWebClose)
            btnWebClose.gameObject.SetActive(false);
        btnClose.gameObject.SetActive(true);
    }

	private void _RemoveButtonEvents()
	{
		Pool.GetComponent<UIEventListener>(btnClose).onClick -= OnClosePanel;
		Pool.GetComponent<UIEventListener>(editorBtn).onClick -= _OnClickEditor;
		Pool.GetComponent<UIEventListener>(editor).onClick -= _OnSelectEditor;
		Pool.GetComponent<UIEventListener>(memberListBtn).onClick -= _OnClickMemberListBtn;
		Pool.GetComponent<UIEventListener>(applierListBtn).onClick -= _OnClickApplierListBtn;
		Pool.GetComponent<UIEventListener>(changeChirm).onClick -= _OnClickTransferBtn;
		Pool.GetComponent<UIEventListener>(rankListBtn).onClick -= _OnClickBtnRank;
        Pool.GetComponent<UIEventListener>(editBtn).onClick -= _OnClickBtnEdit;
    }

    private void _OnClickBtnEdit(GameObject go)
    {
        // Sets whether inputEditor is selected, depending on _isEditing.
        if (!_isEditing)
            inputEditor.isSelected = true;
        else
            inputEditor.isSelected = false;
    }
}
