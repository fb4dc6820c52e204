/*
 * Shows the player's guild: header data, notice editor, member list, guild-fight timer and
 * resource comparison, and buttons that open the hall, shop, rank, applier and fight panels. _Init
 * hides the fight widgets, subscribes button, protocol (30039, 30041) and GuildManager event
 * handlers, then sends the requests whose replies those handlers receive; _Dispose removes every
 * one of them in matching pairs. Reply 30039 and UpgradeGuildFight set surplusEndTime, which the
 * _UpdateTime coroutine counts down once a second into endDistance. Child panels are held in
 * fields so later data updates can reach them and HideAll can close them.
 */
using UnityEngine;

using JZWLEngine.Managers;

using NetProtocol;



using PureMVC.Interfaces;

using PureMVC.Patterns;



using System.Collections;

using System.Collections.Generic;



using JZWLEngine.Net.Protocol;






#pragma warning disable 0429



public class GuildMainView : Panel

{

    /// <summary>
    /// _OnPressEnter rejects a notice whose string length exceeds this and passes the number into
    /// the limit message.
    /// </summary>
    private const int GUILD_NOTE_MAX_NUM = 189;



    private const byte GUILD_WIN = 1;

    private const byte GUILD_FAIL = 0;



	public string NAME;



	public UILabel guildName;

	public UILabel guildRes;

	public UILabel guildId;

	public UILabel preGuildFightLabel;



	public GameObject objGuildFightInfo;	// 帮派战信息
	public UILabel textMyGuildName;					// 玩家自己帮派名
	public UILabel textMyGuildResources;			// 玩家自己帮派资源
	public UILabel textOppGuildName;				// 对方帮派名
	public UILabel textOppGuildResources;			// 对方帮派资源

	public UISprite myGuildResourceBar;
	public UISprite oppGuildResourceBar;

	public UISprite holoForApplyingBtn;



	public UILabel guildPowerLabel;

	public UILabel guildRankLabel;

	public UILabel guildWinNumLabel;

	public UILabel guildNoticeLabel;

	public UILabel myRankLabel;



	public UIButton guildRankBtn;





	public UIButton guildShopBtn;

	public UIButton guildFightBtn;



	public UISprite swordSprite;

	public UISprite crownSprite;

	public UILabel textRodPoint;    // 玩家帮战积分

	public UISprite imgWinOrFail;   // 胜败图片



	public PhalanxBox members;



	public UIScrollView scrollView;



	public UIButton closeBtn;



	public UILabel endDistance;



	public UISprite spriteDotRed;



	public UIButton appliersListBtn;

	public UIButton guildHallBtn;

	public UIButton quitGuildBtn;



	/// <summary>
	/// Text placed in front of the countdown in endDistance; _UpdateGuildFightTime clears it when
	/// the fight has not started yet.
	/// </summary>
	private string _guildFightStr = string.Empty;

	/// <summary>
	/// Server notice as last stored by OnUpdateGuildData; _OnPressEnter compares the editor value
	/// against it to refuse unchanged submissions.
	/// </summary>
	private string _oldNoticeStr = string.Empty;

	public GameObject goRes;

	public GameObject resBar;

	public UIInput editor;



	/// <summary>
	/// True when the remaining time to the fight start is zero or less.
	/// </summary>
	private bool _isGuildFightStarted;

	/// <summary>
	/// True only when the server reports type 3, in either _OnUpdateOppGuildResources or
	/// UpgradeGuildFight.
	/// </summary>
	private bool _canGuildFight;



	private GuildHallPanel guildHallPanel;

	private GuildFightPanel guildFightPanel;



	/// <summary>
	/// Last full fight info passed to UpgradeGuildFight.
	/// </summary>
	private Guild_fight_infoDown _guildFightInfo;



	/// <summary>
	/// Ticks only while surplusEndTime is positive, so a value of 3 shows 2, 1 and 0 over three
	/// seconds, after which the loop keeps waiting unchanged until _UpdateGuildFightTime sets a new
	/// value.
	/// </summary>
	IEnumerator _UpdateTime()

	{

		while (true)

		{

			yield return new WaitForSeconds(1);



			if (surplusEndTime >0 )

			{

				surplusEndTime--;

				if ( surplusEndTime < 0)

				{

					endDistance.text = string.Empty;

				}

				else

				{

					endDistance.text = _guildFightStr + getFormatedTime(":", (int)surplusEndTime);

				}

			}

		}

	}



	/// <summary>
	/// Seconds left on whichever countdown _UpdateGuildFightTime chose: time to start, time to end,
	/// or reward time.
	/// </summary>
	private long surplusEndTime = 0;



	GuildMemberPanel _guildMemberPanel;

	public GuildMemberPanel guildMemberPanel {

		get {

			return _guildMemberPanel;

		}

		set {

			_guildMemberPanel = value;

		}

	}



	/// <summary>
	/// Unity stops a GameObject's coroutines when it is deactivated, as _OnClickApplierListBtn
	/// does; re-enabling restarts the countdown and asks for a fresh fight time. It is started by
	/// name so _Dispose can stop it by the same name.
	/// </summary>
	protected void OnEnable()

	{

		base.OnEnable();



		(Facade.Instance as IFacade).SendNotification("GET_GUILD_FIGHT_TIME");





		StartCoroutine("_UpdateTime");



	}





	/// <summary>
	/// Splits seconds into parts: 3725 gives 3725 % 60 = 5 seconds, 62 % 60 = 2 minutes and 1 hour.
	/// Hours are not wrapped, so 90000 gives 25 hours. TimeManager builds the final text.
	/// </summary>
	private string getFormatedTime(string separator = ":", int currentTime = 0 )

	{

		int secondTime = currentTime%60;

		int minuteTime = (currentTime/60)%60;

        int hourTime = currentTime / 3600;

        string secondString = secondTime.ToString();

		string minuteString = minuteTime.ToString();

		string hourString= hourTime.ToString();

		string result = TimeManager.instance.ChangeTimeToString(hourTime, minuteTime, secondTime);

		return result;

	}



    /// <summary>
    /// Resets the fight-info wait flag so ShowGuildFightPanel opens nothing until the fight button
    /// is clicked in this session. The fight widgets stay hidden until the 30041 reply decides what
    /// to show.
    /// </summary>
    protected override void _Init()

    {

        base._Init();



		GuildProxy.isWaitingForFightInfo = false;



		endDistance.text = string.Empty;

		goRes.SetActive(false);

		objGuildFightInfo.SetActive(false);

		textRodPoint.gameObject.SetActive(false);

		swordSprite.gameObject.SetActive(false);

		crownSprite.gameObject.SetActive(false);

		myRankLabel.gameObject.SetActive(false);




		// The red dot marks pending appliers; _OnGuildAppliersNumUpdated repeats this test when
		// the count changes.
		if (GuildManager.instance.appliersNum > 0) {

			spriteDotRed.gameObject.SetActive(true);

		} else {

			spriteDotRed.gameObject.SetActive(false);

		}



		// Offices 2 or lower with applyStep below 1 get the highlight on the applier button; the
		// same test runs again in _OnGuildAppliersNumUpdated.
		if (GuildManager.instance.oneselfData.office <= 2 && GuildManager.instance.applyStep < 1) {

			holoForApplyingBtn.gameObject.SetActive(true);

		} else {

			holoForApplyingBtn.gameObject.SetActive(false);

		}



		if (GuildManager.instance.oneselfData.office <= 2) {

			appliersListBtn.gameObject.SetActive(true);

		} else {

			appliersListBtn.gameObject.SetActive(false);

		}



        // Each += here has a matching -= in _Dispose; keep both lists in sync when adding a
        // button.
        Pool.GetComponent<UIEventListener>(closeBtn).onClick += _Exit;



		Pool.GetComponent<UIEventListener>(appliersListBtn).onClick += _OnClickApplierListBtn;

		Pool.GetComponent<UIEventListener>(guildRankBtn).onClick += _OnClickBtnRank;

		Pool.GetComponent<UIEventListener>(guildHallBtn).onClick += _OnClickGuildHallBtn;

		Pool.GetComponent<UIEventListener>(quitGuildBtn).onClick += _OnClickQuitGuildBtn;



		Pool.GetComponent<UIEventListener>(editor).onSubmit += _OnPressEnter;

		Pool.GetComponent<UIEventListener>(guildShopBtn).onClick += _OnClickShopBtn;

		Pool.GetComponent<UIEventListener>(guildFightBtn).onClick += _OnClickGuildFightBtn;



		// Listeners are registered before the requests at the end of this method, so their replies
		// reach these handlers.
		ProtocolManager.instance.AddProtocolListent<PtAction<Guild_FightTimeDown>>(30039, _OnGetGuildFightTime);



		ProtocolManager.instance.AddProtocolListent<PtAction<GuildUpdateOppGuildResourcesDown>>(30041, _OnUpdateOppGuildResources);





		EventManager.instance.AddEventListener(GuildManager.instance, "GUILD_DATA", OnUpdateGuildData);

		EventManager.instance.AddEventListener<System.Action>(GuildManager.instance, "GUILD_APPLIER_NUM_UPDATED", _OnGuildAppliersNumUpdated);

		EventManager.instance.AddEventListener(GuildManager.instance, "GUILD_UPDATE_MEMBERS", OnUpdateMember);

		EventManager.instance.AddEventListener(GuildManager.instance, "GUILD_GET_APPLY_MODE_DOWN", _OnGuildApplyModeUpdated);



        (Facade.Instance as IFacade).SendNotification("GET_GUILD_INFO", GuildManager.instance.oneselfData.guildId);

		(Facade.Instance as IFacade).SendNotification("GET_GUILD_FIGHT_TIME");



        (Facade.Instance as IFacade).SendNotification("PUSH_TOWNUI_STATE", TownBaseUI.State.Bar_Menu_DisableTask);

		// Sends 30041 with no body; _OnUpdateOppGuildResources handles the reply.
		ProtocolManager.instance.SendMessage(30041, null);



		// The member request is sent only when the player belongs to a guild.
		if (GuildManager.instance.isHaveGuild) {
			(Facade.Instance as IFacade).SendNotification("GUILD_MEMEBERS", GuildManager.instance.oneselfData.guildId);
		}
    }







    /// <summary>
    /// Pops the town UI state pushed in _Init, keeping the push and pop balanced.
    /// </summary>
    protected override void _Dispose()

    {

		StopCoroutine("_UpdateTime");

        base._Dispose();



        (Facade.Instance as IFacade).SendNotification("POP_TOWNUI_STATE", TownBaseUI.State.Bar_Menu_DisableTask);
		ProtocolManager.instance.RemoveProtocolListent<PtAction<Guild_FightTimeDown>>(30039, _OnGetGuildFightTime);

		ProtocolManager.instance.RemoveProtocolListent<PtAction<GuildUpdateOppGuildResourcesDown>>(30041, _OnUpdateOppGuildResources);



        EventManager.instance.RemoveEventListener(GuildManager.instance, "GUILD_DATA", OnUpdateGuildData);


		EventManager.instance.RemoveEventListener<System.Action>(GuildManager.instance, "GUILD_APPLIER_NUM_UPDATED", _OnGuildAppliersNumUpdated);

		EventManager.instance.RemoveEventListener(GuildManager.instance, "GUILD_UPDATE_MEMBERS", OnUpdateMember);

		EventManager.instance.RemoveEventListener(GuildManager.instance, "GUILD_GET_APPLY_MODE_DOWN", _OnGuildApplyModeUpdated);



        Pool.GetComponent<UIEventListener>(closeBtn).onClick -= _Exit;



		Pool.GetComponent<UIEventListener>(appliersListBtn).onClick -= _OnClickApplierListBtn;

        Pool.GetComponent<UIEventListener>(guildRankBtn).onClick -= _OnClickBtnRank;

		Pool.GetComponent<UIEventListener>(guildHallBtn).onClick -= _OnClickGuildHallBtn;

		Pool.GetComponent<UIEventListener>(quitGuildBtn).onClick -= _OnClickQuitGuildBtn;



		Pool.GetComponent<UIEventListener>(editor).onSubmit -= _OnPressEnter;



		Pool.GetComponent<UIEventListener>(guildShopBtn).onClick -= _OnClickShopBtn;

		Pool.GetComponent<UIEventListener>(guildFightBtn).onClick -= _OnClickGuildFightBtn;

    }



	/// <summary>
	/// Closes the hall and fight child panels and clears both fields, so later data updates skip
	/// them and the next click creates a panel again.
	/// </summary>
	public void	HideAll()

	{

		if(guildHallPanel != null)

		{
			guildHallPanel.HideAll();
			guildHallPanel.ToClosePanel();
			guildHallPanel = null;

		}



		if(guildFightPanel != null)

		{
			guildFightPanel.HideAll();
			guildFightPanel.ToClosePanel();
			guildFightPanel = null;

		}

	}



	/// <summary>
	/// The apply mode only changes the placeholder text, which _UpdateNotice shows when the guild
	/// notice is empty.
	/// </summary>
	public void _OnGuildApplyModeUpdated(params object[] args) {

		_UpdateNotice();

	}



    /// <summary>
    /// Type 3 shows the comparison block with both guilds' resources, the rob point and the rank.
    /// The bar fills with own / (own + opponent): own 300 and opponent 100 give 0.75 and show the
    /// crown, a lower own total shows the sword, and equal totals show neither. Any other type
    /// hides the block and shows a rob point of 0, but still fills the header.
    /// </summary>
    void _OnUpdateOppGuildResources(int errCode, GuildUpdateOppGuildResourcesDown down)

    {

		_canGuildFight = down.type == 3 ? true : false;



		if ( _canGuildFight )
		{
			objGuildFightInfo.SetActive(true);

			textMyGuildName.text = GuildManager.instance.GuildData.guild_name;
			textMyGuildResources.text = GuildManager.instance.GuildData.res.ToString();

			textOppGuildName.text = down.oppGuildName;
			textOppGuildResources.text = down.resources.ToString();

			textRodPoint.gameObject.SetActive(true);
			textRodPoint.text = GuildManager.instance.oneselfData.robPoint.ToString();

			guildId.text = GuildManager.instance.GuildData.guild_id.ToString();
			guildName.text = GuildManager.instance.GuildData.guild_name;
			guildRes.text = GuildManager.instance.GuildData.res.ToString();

			myRankLabel.gameObject.SetActive(true);

			// A rank of 0 or less shows the localized "guild_none" text.
			myRankLabel.text = (down.rank > 0) ? down.rank.ToString() : OTManager.Get("guild_none");

			int totalResource = down.resources + GuildManager.instance.GuildData.res;
			myGuildResourceBar.fillAmount = (float)GuildManager.instance.GuildData.res/(float)totalResource;

			if ( GuildManager.instance.GuildData.res > down.resources )
			{
				crownSprite.gameObject.SetActive(true);
				swordSprite.gameObject.SetActive(false);
			}
			else if ( GuildManager.instance.GuildData.res < down.resources )
			{
				crownSprite.gameObject.SetActive(false);
				swordSprite.gameObject.SetActive(true);
			}
			else
			{
				crownSprite.gameObject.SetActive(false);
				swordSprite.gameObject.SetActive(false);
			}

		}
		else
		{
			objGuildFightInfo.SetActive(false);

			textRodPoint.gameObject.SetActive(true);
			textRodPoint.text = "0";

			guildId.text = GuildManager.instance.GuildData.guild_id.ToString();
			guildName.text = GuildManager.instance.GuildData.guild_name;
			guildRes.text = GuildManager.instance.GuildData.res.ToString();
		}


    }





    /// <summary>
    /// Opens the shop in its guild mode; _Exit sends HIDE_SHOP.
    /// </summary>
    void _OnClickShopBtn(GameObject go)

    {

        (Facade.Instance as IFacade).SendNotification("SHOW_SHOP", ShopCommodity.ShopType.Guild);

    }







	/// <summary>
	/// Forwards the start, end and reward countdowns from reply 30039.
	/// </summary>
	void _OnGetGuildFightTime(int errCode, Guild_FightTimeDown down){

		JZLog.Log("=========got guild fight down=====");



        JZLog.Log("start remain:" + down.RemainStart);


        JZLog.Log("over remain:" + down.RemainOver);

		_UpdateGuildFightTime(down.RemainStart, down.RemainOver, down.rewardsIndex, down.rewardsRemain);

	}



    /// <summary>
    /// A rank of 0 or less shows the localized "guild_no" text. _oldNoticeStr is set from the
    /// server notice, which may be empty, not from the placeholder _UpdateNotice may have put in
    /// the editor.
    /// </summary>
    void OnUpdateGuildData(params object[] args)

    {
       
		guildRankLabel.text = (GuildManager.instance.GuildData.rank > 0) ? GuildManager.instance.GuildData.rank.ToString() : OTManager.Get("guild_no");

		guildWinNumLabel.text = GuildManager.instance.GuildData.win.ToString();
		guildPowerLabel.text = GuildManager.instance.GuildData.power.ToString();

		_UpdateNotice();
		_oldNoticeStr = GuildManager.instance.GuildData.notice;

		if(guildHallPanel != null)
		{
			guildHallPanel.UpdateContent();
		}

    }
	/// <summary>
	/// An empty notice is replaced by a placeholder chosen by agreeMode (1 or any other value),
	/// with encoding on so markup in the localized text is interpreted.
	/// </summary>
	void _UpdateNotice() {
		if (string.IsNullOrEmpty(GuildManager.instance.GuildData.notice)) {

			int mode = GuildManager.instance.GuildData.agreeMode;

			if ( mode == 1 ) {

				editor.value = OTManager.Get("guild_notice_for_auto_apply");
				editor.label.supportEncoding = true;

			} else {

				editor.value = OTManager.Get("guild_notice_for_manual_apply");
				editor.label.supportEncoding = true;

			}


		} else {

			editor.value = GuildManager.instance.GuildData.notice;
			
		}
	}




	/// <summary>
	/// Each MemberData entry is an object[] read by position 0 to 6. Every element must be boxed as
	/// exactly the cast type (byte, long, string, int), or the unboxing cast throws
	/// InvalidCastException.
	/// </summary>
	void OnUpdateMember(params object[] args)

	{

		JZLog.Log("Update member");



		List<Get_guild_memberDown> list = new List<Get_guild_memberDown>();

		if (GuildManager.instance.MemberData != null && GuildManager.instance.MemberData.Count > 0) {

			JZLog.Log("------------------------------------------- " + GuildManager.instance.MemberData.Count);

			foreach (object[] value in GuildManager.instance.MemberData) {

				list.Add(new Get_guild_memberDown {office = (byte)value[0], player_id = (long)value[1], player_name = (string)value[2], 

					player_lv = (int)value[3],player_power = (int)value[4], player_icon = (int)value[5], player_vip = (int)value[6]});

			}



			list.Sort((Get_guild_memberDown a, Get_guild_memberDown b) => {

				return _CompareTo(a, b);

			});



		} else {

			JZLog.Log("GuildManager.instance.MemberData is Null");

		}







		members.Reset(GuildManager.instance.MemberData.Count, 1, GuildManager.instance.MemberData.Count);



		JZLog.Log("Member Count: " + GuildManager.instance.MemberData.Count);



		// Items are paired with the sorted list by index, so the box must hold no more items than
		// the list has entries.
		for (int loop = 0; loop < members.items.Count; ++loop) {

			var item = members.Get(loop).GetComponent<GuildMemberItem>();

			var member = list[loop];

			item.MemberInfo(member,2);



		}

	}



	/// <summary>
	/// Orders by office ascending, then power descending through negation, then name. Two office-1
	/// members with power 500 and 800 give the 800 one first.
	/// </summary>
	private int _CompareTo(Get_guild_memberDown a, Get_guild_memberDown b) {



		if (a.office != b.office) {

			return a.office.CompareTo(b.office);

		}



		if (a.player_power != b.player_power) {

			return (-a.player_power).CompareTo(-b.player_power);

		}



		return a.player_name.CompareTo(b.player_name);

	}



	/// <summary>
	/// Refreshes only the power label; the rest of the header waits for the GUILD_DATA event.
	/// </summary>
	public void UpdatePower() {
		JZLog.Log("New power: " + GuildManager.instance.GuildData.power.ToString());
		guildPowerLabel.text = GuildManager.instance.GuildData.power.ToString();
	}



	/// <summary>
	/// A positive startR means the fight has not started, and the timer counts down to the start
	/// with resources hidden. Otherwise reward time is used if positive, else the end time: startR
	/// 0 and rewardsR 120 count down two minutes. The label is set at once so it does not wait for
	/// the next coroutine tick.
	/// </summary>
	void _UpdateGuildFightTime(long startR, long overR, byte index, int rewardsR)

	{

		_isGuildFightStarted = (startR  > 0) ? false : true;

		if (_isGuildFightStarted) {

			if (rewardsR > 0) {

				surplusEndTime = rewardsR;

				preGuildFightLabel.text = OTManager.Get("guild_rewards_distance", index.ToString());

			} else {

				surplusEndTime = overR;

				preGuildFightLabel.text = OTManager.Get("guild_rewards_distance", index.ToString());

			}

			goRes.SetActive(true);


		} else {

			surplusEndTime = startR;

			goRes.SetActive(false);

			preGuildFightLabel.text = OTManager.Get("guild_fight_start", index.ToString());

			_guildFightStr = string.Empty ;

		}

		endDistance.text = _guildFightStr + getFormatedTime(":", (int)surplusEndTime);

	}







	/// <summary>
	/// Uses the same timing logic as reply 30039. A guildPoint of 0 or less falls back to the
	/// guild's stored resources. The data is forwarded only if the fight panel is open.
	/// </summary>
	public void UpgradeGuildFight(Guild_fight_infoDown data){

		_UpdateGuildFightTime(data.fightStartTime, data.endTime, data.rewardsIndex, data.rewardsRemain);

		_canGuildFight = (data.type == 3) ? true : false;



        _guildFightInfo = data;

		guildRes.text = data.guildPoint <= 0 ? GuildManager.instance.GuildData.res.ToString() : data.guildPoint.ToString();



        if (guildFightPanel != null)

        {

            guildFightPanel.GuildFightInfo(data);

        }



	}

    /// <summary>
    /// Creates the fight panel only after a fight-button click set the wait flag and no panel
    /// exists. Clearing the flag stops repeated calls from creating another panel.
    /// </summary>
    public void ShowGuildFightPanel()

    {

        if (guildFightPanel == null && GuildProxy.isWaitingForFightInfo)

        {

            var guildFightGo = Pool.Get("GUI_GuildFightPanel", Scene.Instance.uiLayer2D);

            guildFightPanel = guildFightGo.GetComponent<GuildFightPanel>();

			GuildProxy.isWaitingForFightInfo = false;

        }

    }



    /// <summary>
    /// Callers must call this only while the fight panel exists; the field is used without a null
    /// check.
    /// </summary>
    public void UpdateFightStatisticsContent(Guild_fight_statistics[] data)

    {

        guildFightPanel.UpdateStatisticsContent(data);

    }



    

	void _OnClickBtnBuild(GameObject go) {

	}



	// The hall is kept in guildHallPanel, which HideAll closes and OnUpdateGuildData refreshes.
	void _OnClickGuildHallBtn(GameObject go) {

		_PlayClickBtnSound();

		// Replaces the stored hall reference with the panel fetched from the pool.
		guildHallPanel = Pool.Get(ResConfig.GUILD_HALL_PANEL, Scene.Instance.uiLayer2D).GetComponent<GuildHallPanel>();

	}



	/// <summary>
	/// A chairman whose guild has other members gets a notice instead; a sole-member chairman or
	/// any other member sends QUIT_GUILD.
	/// </summary>
	void _OnClickQuitGuildBtn(GameObject go) {

		Audio.PlayClickOk();

		if (GuildManager.instance.IsChairman && GuildManager.instance.GuildData.member_count > 1) {

			GameObject notifyGui = Pool.Get("GUI_Notify", Scene.Instance.uiLayer2D);

			notifyGui.GetComponent<Notify>().SetNotify(OTManager.Get("guild_dispose_guild_fail"), null);

			return;

		}

		(Facade.Instance as IFacade).SendNotification("QUIT_GUILD");

	}



	/// <summary>
	/// The flag lets ShowGuildFightPanel open the panel when the requested fight info is handled.
	/// </summary>
	void _OnClickGuildFightBtn(GameObject go) {

		_PlayClickBtnSound();

		(Facade.Instance as IFacade).SendNotification("GUILD_FIGHT_INFO");



		GuildProxy.isWaitingForFightInfo = true;



	}



	/// <summary>
	/// Repeats the red-dot and highlight tests from _Init against the updated count.
	/// </summary>
	void _OnGuildAppliersNumUpdated() {



		if(spriteDotRed != null)
		{

			if (GuildManager.instance.appliersNum > 0) {

				spriteDotRed.gameObject.SetActive(true);

			} else {

				spriteDotRed.gameObject.SetActive(false);

			}

		}



		if (GuildManager.instance.oneselfData.office <= 2 && GuildManager.instance.applyStep < 1) {

			holoForApplyingBtn.gameObject.SetActive(true);

		} else {

			holoForApplyingBtn.gameObject.SetActive(false);

		}

	}



    void _OnClickBtnRank(GameObject go)

    {

        _PlayClickBtnSound();

        
        // The rank list is opened without keeping a reference, so HideAll does not close it.
        Pool.Get("GUI_GuildRankList", Scene.Instance.uiLayer2D);

    }



	/// <summary>
	/// Officers below office 3 open the member panel, which is created once and then reused, and
	/// get the applier list. This view is deactivated, and OnEnable re-requests fight time when it
	/// becomes active again. Other players get a lack-of-rights hint.
	/// </summary>
	void _OnClickApplierListBtn(GameObject go) {

		_PlayClickBtnSound();

		if (GuildManager.instance.oneselfData.office < 3) {

			if (_guildMemberPanel == null) {

				_guildMemberPanel = Pool.Get("GUI_GuildMemberListPanel", Scene.Instance.uiLayer2D).GetComponent<GuildMemberPanel>();

			}

			_guildMemberPanel.UpdateGuildApplierList();

			_guildMemberPanel.parent = this;

			gameObject.SetActive(false);



		} else {

			Hint.Show(OTManager.Get("guild_lack_of_right"));

		}



	}



	/// <summary>
	/// Acts only while the editor has focus. An unchanged value gets a hint, and more than 189
	/// characters (190, for example) get a notice. Otherwise a confirm dialog sends PUBLIC_NOTICE
	/// with editor.text read when the player confirms, not when Enter was pressed.
	/// </summary>
	public void _OnPressEnter(GameObject go) {



		JZLog.Log("press enter");



		if (editor.isSelected) {



			_PlayClickBtnSound();



			if (_oldNoticeStr == editor.value) {

				Hint.Show(OTManager.Get("guild_notice_is_not_changed"));

				return;

			}
			if (editor.value.Length > GUILD_NOTE_MAX_NUM) {
				GameObject notifyGui = Pool.Get("GUI_Notify", Scene.Instance.uiLayer2D);
				notifyGui.GetComponent<Notify>().SetNotify(OTManager.Get("guild_notice_num_limit", GUILD_NOTE_MAX_NUM.ToString()), null);

				return;
			}

			GameObject alertGui = Pool.Get("GUI_Alert", Scene.Instance.uiLayer2D);

			alertGui.GetComponent<Alert>().SetAlertInfo(OTManager.Get("guild_if_save_guild_notice"), delegate() {

				(Facade.Instance as IFacade).SendNotification("PUBLIC_NOTICE", editor.text);

			}, null);



		}

	}



	void _OnChanged(GameObject go)

	{

		JZLog.Log ("fffffff");

	}

    void _PlayClickBtnSound()

    {

        Audio.PlayClickOk();

    }



    /// <summary>
    /// Hides the main view and the shop through notifications before closing this panel.
    /// </summary>
    void _Exit(GameObject go)
    {

        Audio.PlayClickReturn();

        (Facade.Instance as IFacade).SendNotification("HIDE_GUILD_MAIN_VIEW");
		(Facade.Instance as IFacade).SendNotification("HIDE_SHOP");

        ToClosePanel();

    }

}
