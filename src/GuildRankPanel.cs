/*
 * Shows the guild ranking: _Init sends a GUILD_RANK notification and listens for the matching
 * event, whose handler sorts and draws the rows and then fills selfRank with the player's own
 * guild.
 */
using System;
using JZWLEngine;
using JZWLEngine.Managers;
using PureMVC.Interfaces;
using NetProtocol;
using PureMVC.Patterns;
using UnityEngine;

public class GuildRankPanel : Panel {
	public const int MAX_RANK_NUM = -1;
	public Phalanx constent;
	public UIButton closeBtn;
	public GameObject selfRank;
	protected override void _Init ()
	{
		Facade.Instance.SendNotification("GUILD_RANK");
		Pool.GetComponent<UIEventListener>(closeBtn).onClick += _OnClickBtnClose;
		EventManager.instance.AddEventListener(EventManager.instance,
		                                       "GUILD_RANK",
		                                       ShowRank);
	}
	protected override void _Dispose ()
	{
		Pool.GetComponent<UIEventListener>(closeBtn).onClick -= _OnClickBtnClose;
		EventManager.instance.RemoveEventListener(EventManager.instance,
		                                          "GUILD_RANK",
		                                          ShowRank);
	}

	void ShowRank(params object[] args){
		JZLog.Log ("Received Rank info");
		// The event arguments must be the Guild_rankDown array itself. Rows are sorted ascending
		// by rank_index, so item i gets the i-th best rank; for example, ranks 3, 1, 2 fill the
		// items as 1, 2, 3.
		Guild_rankDown[] data = args as Guild_rankDown[];
		Array.Sort(data, 
		           delegate(Guild_rankDown a, Guild_rankDown b) { 
			return a.rank_index.CompareTo(b.rank_index);});
		constent.Reset(data.Length,1,data.Length +1);
		for(int i = 0; i<data.Length;i++)
		{
			constent.items[i].GetComponent<GuildRankItem>().UpdataData(data[i]);
		}
		if(GuildManager.instance.GuildData.rank < MAX_RANK_NUM){
			selfRank.SetActive(false);
		}
		else{
			selfRank.SetActive(true);
			Get_guildDown _curGuildData = GuildManager.instance.GuildData;
			// The self row reuses Guild_rankDown, carrying the win count in guild_level and the
			// current game server's name; UpdataData gets false, so this row is not tinted.
			Guild_rankDown _curRank = new Guild_rankDown{
				guildId = _curGuildData.guild_id,
				rank_index = _curGuildData.rank,
				guild_level = _curGuildData.win,
				guild_name = _curGuildData.guild_name,
				serverName = AccountManager.instance.gameServer.serverName
			};
			selfRank.GetComponent<GuildRankItem>().UpdataData(_curRank, false);
		}
	}
	void _OnClickBtnClose(GameObject go){
		Audio.PlayClickClose();
		this.ToClosePanel();
	}
}
