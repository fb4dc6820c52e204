/*
 * Shows the guild list a player can join, lets them search it by name or id, and opens the
 * guild-creation form. _Init requests the full list. InitGuildList stores it in guildData.
 * ApplayingGuild later supplies the ids the player has applied to, which set the sort order and
 * each row's button. Join and cancel results come back through JoinComplete, JoinFailed and
 * CancelJoinComplete, which act on the row reporting IsClicked.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using PureMVC.Patterns;
using JZWLEngine.Managers;
using NetProtocol;

public class GuildEnterPanel : Panel
{
	/// <summary>
	/// Diamond price checked before a create request is sent; with fewer diamonds an alert opens
	/// instead.
	/// </summary>
	public const int CREATE_GUILD_COST = 300;
	public UIButton closeBtn;
	public UIButton createGuildBtn;
	public UIInput  inputSearch;
	public Phalanx  content;
	public UIButton searchBtn;
	public UIScrollView dragPanel;
	public UILabel tipsForFailedSearching;

	/// <summary>
	/// The full list; searches copy matches into a new list, while sorting in _RefreshGuildList
	/// reorders this one in place.
	/// </summary>
	private List<Search_guildDown> guildData;
	private GuildCreatPanel        _createPanel;
	/// <summary>
	/// True on first open and again after closing, so only the first ApplayingGuild after opening
	/// sorts.
	/// </summary>
	private bool                   _needSort = true;
	/// <summary>
	/// Set by _Init and by each search so the next refresh scrolls back to the start once.
	/// </summary>
	private bool                   _needResPosition = true;
	private List<long>             _appliedGuildIds = new List<long> ();
	public List <long> appliedGuildIds 
	{
		get{ return _appliedGuildIds;}	
	}

	protected override void _Init()
	{
		tipsForFailedSearching.gameObject.SetActive (false);
		Pool.GetComponent<UIEventListener>(closeBtn).onClick += _OnCloseEnterPanel;
		Pool.GetComponent<UIEventListener>(createGuildBtn).onClick += _OnClickCreatGuild;
		Pool.GetComponent<UIEventListener>(searchBtn).onClick +=OnSubmitGuild;
		Facade.Instance.SendNotification("GET_ALL_GUILD_LIST");
		_needResPosition = true;
	}

	
	protected override void _Dispose()
	{
		Pool.GetComponent<UIEventListener>(closeBtn).onClick -= _OnCloseEnterPanel;
		Pool.GetComponent<UIEventListener>(createGuildBtn).onClick -= _OnClickCreatGuild;
		Pool.GetComponent<UIEventListener>(searchBtn).onClick -= OnSubmitGuild;
	}

	private void _OnCloseEnterPanel(GameObject go)
	{
		_needSort = true;
		Pool.Recycle (gameObject);
		Facade.Instance.SendNotification ("TASK_HIDE_TARGET_PANEL", GotoCmd.Type.Guild);
		ModuleManager.instance.RemoveAdditionalModule (typeof (GuildModule)); //fix problem of guild window not reset refreshed guild list
	}

	public void InitGuildList(List<Search_guildDown> allGuildData)
	{
		guildData = allGuildData;
		_RefreshGuildList (allGuildData);
	}

	private void _RefreshGuildList(List<Search_guildDown> allGuildData, bool ifSort = false)
	{
		int itemCount = allGuildData.Count;
		content.Reset (itemCount, 1, itemCount + 1);


		// Applied guilds come first; within each group, higher power first, then fewer members,
		// then lower id. Example: an applied guild with power 100 sorts before an unapplied one
		// with power 500, and unapplied powers 500 and 100 give (-500).CompareTo(-100) < 0, so 500
		// leads.
		Comparison<Search_guildDown> comparator = (Search_guildDown a, Search_guildDown b) =>
			{
				if (_appliedGuildIds.Contains (a.guild_id) && _appliedGuildIds.Contains (b.guild_id)
				    && a.power != b.power) {
					return (-a.power).CompareTo (-b.power);
				}

				if (_appliedGuildIds.Contains (a.guild_id) && !_appliedGuildIds.Contains (b.guild_id)) {
					return -1;
				}

				if (_appliedGuildIds.Contains (b.guild_id) && !_appliedGuildIds.Contains (a.guild_id)) {
					return 1;
				}

				if (a.power != b.power) {
					return (-a.power).CompareTo (-b.power);
				}

				if (a.member_count != b.member_count) {
					return a.member_count.CompareTo (b.member_count);
				}

				return 	a.guild_id.CompareTo (b.guild_id);
			};

		if (ifSort) {
			// Sorts the caller's list in place; when that is guildData, later refreshes and
			// searches keep this order.
			allGuildData.Sort (comparator);
		}
		for (int i = 0;i < itemCount; ++i)
		{	
			GuildListitem listitem = content.items [i].GetComponent<GuildListitem> ();
			listitem.AddGuildBaseInfo (allGuildData [i], this);
			if (_appliedGuildIds.Contains (listitem.guildId)) {
				listitem.SetApplyingBtn ();
			} else {
				listitem.SetJoinBtn ();
			}
		}
		if (_needResPosition) {
			_needResPosition = false;
			dragPanel.ResetPosition ();
		}

	}

	public void JoinFailed()
	{
		for (int i = 0; i < content.items.Count; ++i)
		{
			if(content.items[i].GetComponent<GuildListitem>().IsClicked)
			{
				GuildListitem listitem = content.items[i].GetComponent<GuildListitem>();
				listitem.AfterCancelJoinComplete ();
			}
		}
	}
	

	public void JoinComplete()
	{
		for (int i = 0; i < content.items.Count; ++i)
		{
			if(content.items[i].GetComponent<GuildListitem>().IsClicked)
			{
				GuildListitem listitem = content.items[i].GetComponent<GuildListitem>();
				listitem.AfterJoinComplete();
				// The id is added before the rebuild so this row redraws with its applying button;
				// the rebuild uses guildData, so any search filter is replaced by the full list.
				_appliedGuildIds.Add(listitem.guildId);
				_RefreshGuildList (guildData);
			}
		}
	}

	public void CancelJoinComplete()
	{
		for (int i = 0; i < content.items.Count; ++i)
		{
			if(content.items[i].GetComponent<GuildListitem>().IsClicked)
			{
				GuildListitem listitem = content.items[i].GetComponent<GuildListitem>();
				listitem.AfterCancelJoinComplete();
				_appliedGuildIds.Remove (listitem.guildId);
				_RefreshGuildList (guildData);
			}
		}
	}

	/// <summary>
	/// Expects InitGuildList to have run, since the refresh reads guildData.Count; the caller's
	/// list becomes the set that join and cancel results edit.
	/// </summary>
	public void ApplayingGuild(List<long> data)
	{
		_appliedGuildIds = data;
		_RefreshGuildList (guildData, _needSort);
		_needSort = false;
	}

	public void _OnClickCreatGuild(GameObject go)
	{
		Audio.PlayClickOk ();
		// Opens the form and hooks its confirm button; CloseCreatGuild unhooks it before
		// recycling.
		if (PlayerManager.me.playerLevel >= 13) {
			GameObject creatPanel	= Pool.Get ("GUI_GuildCreatePanel",Scene.Instance.uiLayer2D);
			_createPanel			= creatPanel.GetComponent<GuildCreatPanel> ();
			Pool.GetComponent<UIEventListener>(_createPanel.createGuildBtn).onClick += _OnClickCreatGuildSure;
		} else {
			Hint.Show(	OTManager.Get ("level_too_low_for_creating_guild", 13.ToString()));//"玩家等级13级时才可以创建公会！");
		}
	
	}

	public void CloseCreatGuild()
	{
		Pool.GetComponent<UIEventListener>(_createPanel.createGuildBtn).onClick -= _OnClickCreatGuildSure;
		Pool.Recycle (_createPanel.gameObject);
		_createPanel = null;
	}

	public void OnSubmitGuild(GameObject go)
	{
		Audio.PlayClickOk ();

		// Empty input restores the full list without resetting scroll and shows the not-found tip
		// only if guildData is empty.
		if (inputSearch.value.Length == 0) 
		{		// 没有输入的话，重新刷新一下guild列表。
			_RefreshGuildList(guildData);

			// for show the tips end
			if(guildData.Count > 0) // 增加逻辑，如果重新刷新列表时，guildData也为0，就还显示无法找到guild信息。
			{
				tipsForFailedSearching.gameObject.SetActive(false);
			}
			else
			{ 
				tipsForFailedSearching.gameObject.SetActive(true);
			}
			return;
		}
		List<Search_guildDown> searchResult = new List<Search_guildDown> ();
		for (int i = 0; i < guildData.Count; ++i) 
		{
			string guildName = guildData [i].guild_name;
			long   guildId	 = guildData [i].guild_id; 

			// Matches if the name contains the text or the text equals the id exactly: input 12
			// matches id 12 but not id 123 unless the name contains 12.
			if (guildName.Contains (inputSearch.value)) {
				searchResult.Add (guildData [i]);
			} else if (inputSearch.value == guildId.ToString ()) {
				searchResult.Add (guildData [i]);
			} else {
				
			}
		}
		_needResPosition = true;
		_RefreshGuildList (searchResult);

		// for show the tips end
		if(searchResult.Count > 0)
		{
			tipsForFailedSearching.gameObject.SetActive(false);
		}
		else
		{ 
			tipsForFailedSearching.gameObject.SetActive(true);
		}
	}

	private void _OnClickCreatGuildSure(GameObject go)
	{
		Audio.PlayClickOk ();
		if (PlayerManager.me.playerDiamond < CREATE_GUILD_COST) 
		{
			GameObject alertGo = Pool.Get ("GUI_Alert", Scene.Instance.uiLayer2D);
			alertGo.GetComponent<Alert>().ShowDiamondNotEnough(OTManager.Get ("diamond_not_enough"));
			return ;
		}
		// Spaces go before the 4 to 6 length check, so two words of 4 and 3 letters become 7
		// characters and fail.
		string createGuildName	= _createPanel.nameLabel.text.Replace (" ", string.Empty);
		JZLog.Log ("New Guild Name: " + createGuildName);
		int nameLength = createGuildName.Length;
		if(nameLength < 4 || nameLength > 6)
		{
			GameObject alertGo = Pool.Get ("GUI_Notify", Scene.Instance.uiLayer2D);
			alertGo.GetComponent<Notify>().SetNotify(OTManager.Get ("guild_name_limit"),null) ;
			return;
		}

		Facade.Instance.SendNotification ("CREAT_GUILD",createGuildName);
		CloseCreatGuild ();
	}
}
