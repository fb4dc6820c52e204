/*
 * Shows one guild player's profile and heroes from a Guild_player_infoDown, and turns the viewer's
 * own rank into the set of visible action buttons. UpdateContent must run before any button is
 * clicked, because every handler reads the player it stored. Each action sends one or more facade
 * notifications and closes the panel. Handlers are hooked in _Init and unhooked in _Dispose on the
 * same pooled listeners.
 */
using UnityEngine;
using NetProtocol;
using PureMVC.Patterns;
using JZWLEngine.Managers;

/// <summary>
/// A guild player's info ("GUI_GuildMemberInfo"), opened by the GUILD_PLAYER_INFO reply. An
/// applier gets agree and refuse for officers; a member gets the office and remove actions the
/// viewer's own office allows. Each action closes the panel and asks for the changed list again.
/// </summary>
public class GuildMemberInfoPanel : Panel
{
    public UILabel name;
    public UISprite iconSprite;
    public UILabel levelLabel;
    public UILabel powerLabel;
    public UILabel vipLabel;
    public UILabel officeLabel;
    public Phalanx heros;

    public UIButton agreeBtn;
    public UIButton refuseBtn;
    public UIButton setManagerBtn;
    public UIButton cancelManagerBtn;
    public UIButton deleteBtn;

    /// <summary>
    /// Set only by UpdateContent; the handlers read player_id and player_name from it.
    /// </summary>
    private Guild_player_infoDown _data;

    protected override void _Init()
    {
        base._Init();
        Pool.GetComponent<UIEventListener>(Mask).onClick += _OnClickMask;
        Pool.GetComponent<UIEventListener>(agreeBtn).onClick += _OnClickAgree;
        Pool.GetComponent<UIEventListener>(refuseBtn).onClick += _OnClickRefuse;
        Pool.GetComponent<UIEventListener>(setManagerBtn).onClick += _OnClickSetManager;
        Pool.GetComponent<UIEventListener>(cancelManagerBtn).onClick += _OnClickCancelManager;
        Pool.GetComponent<UIEventListener>(deleteBtn).onClick += _OnClickDelete;
    }

    protected override void _Dispose()
    {
        base._Dispose();
        Pool.GetComponent<UIEventListener>(Mask).onClick -= _OnClickMask;
        Pool.GetComponent<UIEventListener>(agreeBtn).onClick -= _OnClickAgree;
        Pool.GetComponent<UIEventListener>(refuseBtn).onClick -= _OnClickRefuse;
        Pool.GetComponent<UIEventListener>(setManagerBtn).onClick -= _OnClickSetManager;
        Pool.GetComponent<UIEventListener>(cancelManagerBtn).onClick -= _OnClickCancelManager;
        Pool.GetComponent<UIEventListener>(deleteBtn).onClick -= _OnClickDelete;
    }

    /// <summary>
    /// Calling this again fully replaces the previous player's view, because every button's active
    /// state is set anew each time.
    /// </summary>
    public void UpdateContent(Guild_player_infoDown data)
    {
        _data = data;
        name.text = data.player_name;
        // The icon number is used directly as the sprite name; for example, player_icon 12 shows
        // sprite "12".
        iconSprite.spriteName = data.player_icon.ToString();
        levelLabel.text = data.player_lv.ToString();
        powerLabel.text = data.player_power.ToString();
        vipLabel.text = data.player_vip.ToString();

        // Any non-applier's office text comes from the key guild_office_ plus the office number;
        // for example, office 2 reads guild_office_2.
        bool isApplier = data.type == (byte)GuildManager.GuildMemberInfoType.GUILD_APPLIER;
        officeLabel.text = isApplier ? OTManager.Get("guild_applier") : OTManager.Get("guild_office_" + data.office);

        // A missing hero array counts as zero heroes, so the row is emptied instead of failing.
        int heroCount = data.heroes == null ? 0 : data.heroes.Length;
        heros.Reset(1, heroCount, heroCount);
        // The loop indexes data.heroes by item index, so it relies on Reset leaving no more items
        // than heroCount.
        for (int i = 0; i < heros.items.Count; i++)
        {
            heros.items[i].GetComponent<GuildFightHeroItem>().UpdateContent(data.heroes[i]);
        }

        // Offices run 1 owner, 2 manager, 3 member; a lower value outranks a higher one.
        int myOffice = GuildManager.instance.oneselfData.office;
        bool isSelf = data.player_id == PlayerManager.me.playerId;
        bool isOwner = GuildManager.instance.IsChairman;
        // Agree and refuse need owner or manager rank (office 1 or 2); a plain member sees neither
        // button.
        agreeBtn.gameObject.SetActive(isApplier && myOffice <= 2);
        refuseBtn.gameObject.SetActive(isApplier && myOffice <= 2);
        // Only the owner, looking at someone else, can promote a common member or demote a
        // manager, and each of these two buttons appears for exactly one of those offices.
        setManagerBtn.gameObject.SetActive(!isApplier && !isSelf && isOwner && data.office == (byte)GuildManager.GuildMemberOffice.GUILD_COMMON_MEMBER);
        cancelManagerBtn.gameObject.SetActive(!isApplier && !isSelf && isOwner && data.office == (byte)GuildManager.GuildMemberOffice.GUILD_MANAGER);
        // Removal needs a strictly higher rank: a manager (2) may remove a member (3) but not
        // another manager (2) or the owner (1), and nobody can remove themself.
        deleteBtn.gameObject.SetActive(!isApplier && !isSelf && myOffice < data.office);
    }

    /// <summary>
    /// Tapping outside the panel closes it without sending anything.
    /// </summary>
    void _OnClickMask(GameObject go)
    {
        Audio.PlayClickClose();
        ToClosePanel();
    }

    void _OnClickAgree(GameObject go)
    {
        Audio.PlayClickOk();
        // A full guild takes no one more.
        if (GuildManager.instance.MemberData.Count >= GuildManager.GUILD_MEMBER_MAX_NUM)
        {
            Hint.Show(OTManager.Get("guild_member_num_limit"));
            return;
        }
        // After accepting, the applier list and this guild's member list are both requested again.
        Facade.Instance.SendNotification("ADD_GUILD_MEMBERS", _data.player_id);
        Facade.Instance.SendNotification("GET_APPLIED_MEMBER");
        Facade.Instance.SendNotification("GUILD_MEMEBERS", GuildManager.instance.oneselfData.guildId);
        ToClosePanel();
    }

    /// <summary>
    /// Refusing touches only the applier list, so the member list is not requested.
    /// </summary>
    void _OnClickRefuse(GameObject go)
    {
        Audio.PlayClickOk();
        Facade.Instance.SendNotification("REFUSAL_GUILD_MEMBER", _data.player_id);
        Facade.Instance.SendNotification("GET_APPLIED_MEMBER");
        ToClosePanel();
    }

    /// <summary>
    /// The owner may have at most MAX_MANAGER_NUM managers; the member list is asked for again
    /// by GuildProxy when the reply comes.
    /// </summary>
    void _OnClickSetManager(GameObject go)
    {
        Audio.PlayClickOk();
        // At exactly MAX_MANAGER_NUM managers the hint is shown and the panel stays open.
        if (GuildManager.instance.guildManagersData.Count >= GuildManager.MAX_MANAGER_NUM)
        {
            Hint.Show(OTManager.Get("guild_manager_num_limit"));
            return;
        }
        Facade.Instance.SendNotification("SET_GUILD_MANAGER", _data.player_id);
        ToClosePanel();
    }

    /// <summary>
    /// No count check is made here, unlike promotion.
    /// </summary>
    void _OnClickCancelManager(GameObject go)
    {
        Audio.PlayClickOk();
        Facade.Instance.SendNotification("CANCEL_GUILD_MANAGER", _data.player_id);
        ToClosePanel();
    }

    void _OnClickDelete(GameObject go)
    {
        Audio.PlayClickOk();
        // The id is copied before the alert because the confirm callback runs later, when _data
        // may already have been replaced by another UpdateContent.
        long playerId = _data.player_id;
        GameObject alertGui = Pool.Get("GUI_Alert", Scene.Instance.uiLayer2D);
        alertGui.GetComponent<Alert>().SetAlertInfo(OTManager.Get("guild_if_delete_member", _data.player_name), () =>
        {
            Facade.Instance.SendNotification("DELETE_GUILD_MEMBERS", playerId);
            Facade.Instance.SendNotification("GUILD_MEMEBERS", GuildManager.instance.oneselfData.guildId);
        }, null);
        // The panel closes straight away. Removal is sent only from the alert's confirm action,
        // and null is passed for the other action.
        ToClosePanel();
    }
}
