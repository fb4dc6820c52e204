/*
 * Shows the current player's profile, covering icon, name, level, experience, hero level cap, id
 * and guild, and routes its buttons. Name change, icon change, system settings and close go out as
 * facade notifications. The exit button either calls the SDK exit or confirms an application quit.
 * The guild button confirms leaving, reports the unlock level, or opens the guild module.
 * UpdatePlayerPanel must be called to fill the labels, since _Init does not. A reply on message
 * 30007 with result 0 re-enables the guild node and asks for that refresh.
 */
using UnityEngine;

/// <summary>
/// Player面板
/// </summary>
public class PlayerPanel : Panel
{
	/// <summary>
	/// At this level the experience label shows the size of the last level step followed by "/ MAX"
	/// instead of progress.
	/// </summary>
	const int MAX_PLAYER_LEVEL = 80;
	/// <summary>
	/// 玩家icon
	/// </summary>
	public UISprite playerIcon;
	/// <summary>
	/// 玩家姓名
	/// </summary>
	public UILabel txtPlayerName;
	/// <summary>
	/// 玩家等级
	/// </summary>
	public UILabel txtPlayerLevel;
	/// <summary>
	/// 玩家当前经验
	/// </summary>
	public UILabel txtPlayerExp;
	/// <summary>
	/// 英雄等级限制
	/// </summary>
	public UILabel txtHeroLevelLimit;
	/// <summary>
	/// 玩家ID
	/// </summary>
	public UILabel txtPlayerId;
	/// <summary>
	/// 玩家所属工会
	/// </summary>
	public UILabel txtPlayerGuild;
	/// <summary>
	/// 工会ID
	/// </summary>
	public UILabel txtPlayerGuildID;
	/// <summary>
	/// 公会
	/// </summary>
	public UILabel txtGuild;
	/// <summary>
	/// 关闭按钮
	/// </summary>
	public UIButton btnClose;
	/// <summary>
	/// 修改玩家姓名
	/// </summary>
	public UIButton btnMotifyName;
	/// <summary>
	/// 修改玩家头像按钮
	/// </summary>
	public UIButton btnMotifyPlayerIcon;
	/// <summary>
	/// 退出或绑定
	/// </summary>
	public UIButton btnExit;
	/// <summary>
	/// 退出帮会按钮
	/// </summary>
	public UIButton btnExitGuild;
	/// <summary>
	/// 屏蔽邮件按钮
	/// </summary>
	public UIButton btnBlindEmail;
	/// <summary>
	/// 系统设置
	/// </summary>
	public UIButton btnSystemSeting;
	/// <summary>
	/// 工会节点，判断是否加入帮会时要用
	/// </summary>
	public GameObject objGuild;
	/// <summary>
	/// 玩家iconAtlas
	/// </summary>
	public UIAtlas uiAtlas;
	
	
	protected override void _Init()
	{
		objGuild.SetActive(true);
		Pool.GetComponent<UIEventListener>(btnClose.gameObject).onClick += _OnBtnClose;
		Pool.GetComponent<UIEventListener>(btnMotifyName.gameObject).onClick += _OnBtnMotifyName;
		Pool.GetComponent<UIEventListener>(btnMotifyPlayerIcon.gameObject).onClick += _OnBtnMotifyPlayerIcon;
		Pool.GetComponent<UIEventListener>(btnExit.gameObject).onClick += _OnClickBtnExit;
		Pool.GetComponent<UIEventListener>(btnExitGuild.gameObject).onClick += _OnClickExitGuide;
		Pool.GetComponent<UIEventListener>(btnBlindEmail.gameObject).onClick += _OnClickBlindEmail;
		Pool.GetComponent<UIEventListener>(btnSystemSeting.gameObject).onClick += _OnClickSystemSeting;
		// Listens for the reply to the leave-guild request that _OnClickExitGuide sends on the
		// same message id, and is removed again in _Dispose.
		JZWLEngine.Managers.ProtocolManager.AddListener(30007,_OnQuitGuild);
	}
	
	void _OnClickSystemSeting (GameObject go)
	{
		Audio.PlayClickOk ();
		PureMVC.Patterns.Facade.Instance.SendNotification ("SHOW_SYSTEM_SETING");
	}
	
	void _OnQuitGuild(params object[] args)
	{
		// The first argument is cast straight to int. Non-zero results leave the panel unchanged.
		int result = (int)args[0];
		if (result == 0)
		{
			objGuild.SetActive(true);
			PureMVC.Patterns.Facade.Instance.SendNotification("UPDATE_PLAYER_PANEL");
		}
	}
	
	/// <summary>
	/// Removes exactly the handlers and the protocol listener added in _Init. Keeping both lists
	/// matched prevents duplicate handlers if the object is initialised again.
	/// </summary>
	protected override void _Dispose ()
	{
		Pool.GetComponent<UIEventListener>(btnClose.gameObject).onClick -= _OnBtnClose;
		Pool.GetComponent<UIEventListener>(btnMotifyName.gameObject).onClick -= _OnBtnMotifyName;
		Pool.GetComponent<UIEventListener>(btnMotifyPlayerIcon.gameObject).onClick -= _OnBtnMotifyPlayerIcon;
		Pool.GetComponent<UIEventListener>(btnExit.gameObject).onClick -= _OnClickBtnExit;
		Pool.GetComponent<UIEventListener>(btnExitGuild.gameObject).onClick -= _OnClickExitGuide;
		Pool.GetComponent<UIEventListener>(btnBlindEmail.gameObject).onClick -= _OnClickBlindEmail;
		Pool.GetComponent<UIEventListener>(btnSystemSeting.gameObject).onClick -= _OnClickSystemSeting;
		JZWLEngine.Managers.ProtocolManager.RemoveListener(30007,_OnQuitGuild);
	}
	
	void _OnClickBlindEmail (GameObject go)
	{
		Audio.PlayClickOk ();
		// This button only shows the not_open hint text.
		Hint.Show (JZWLEngine.Managers.OTManager.Get("not_open"));
	}
	
	void _OnClickExitGuide (GameObject go)
	{
		Audio.PlayClickOk ();
		// The cases are checked in order. A player in a guild confirms and sends the leave request
		// with no body. A player below showGuildLevel sees the unlock level. Anyone else hides the
		// town right bar and opens GuildModule.
		if (GuildManager.instance.IsHaveGuild)
		{
			Pool.Get ("GUI_Alert", Scene.Instance.uiLayer2D).GetComponent<Alert> ().SetAlertInfo (JZWLEngine.Managers.OTManager.Get("sure_to_exit_guild"), () =>
			{
				JZWLEngine.Managers.ProtocolManager.instance.SendMessage(30007, null);
			}, null);
		}
		else if (PlayerManager.me.playerLevel < PlayerManager.instance.showGuildLevel)
		{ 
			// The required level is passed as the single format argument of the localized text.
			Hint.Show(JZWLEngine.Managers.OTManager.Get("guild_open_limit",new string[]{PlayerManager.instance.showGuildLevel.ToString()}));
		}
		else
		{
			PureMVC.Patterns.Facade.Instance.SendNotification("HIDE_TOWNUI_RIGHT_BAR");
			JZWLEngine.Managers.ModuleManager.instance.AddAdditionalModule(typeof(GuildModule));
		}
	}
	
	void _OnClickBtnExit (GameObject go)
	{
		Audio.PlayClickOk ();
		// On these three platforms quitting goes through the SDK. On every other platform the
		// player must confirm before Application.Quit runs.
		if (GameConfig.PLATFORM == Platform.lj || GameConfig.PLATFORM == Platform.uc || GameConfig.PLATFORM == Platform.ok) {
			SDKHelper.instance.DoExit ();
		} else {
			Pool.Get ("GUI_Alert", Scene.Instance.uiLayer2D).GetComponent<Alert> ().SetAlertInfo (JZWLEngine.Managers.OTManager.Get("system_settings_if_quit"), () => {
				Application.Quit ();
			}, null);
		}
	}
	
	public void UpdatePlayerPanel ()
	{
		playerIcon.SetPlayerIconSprite (PlayerManager.me.playerIcon.ToString ());
		txtPlayerName.text = PlayerManager.me.playerName;
		txtPlayerLevel.text = PlayerManager.me.playerLevel.ToString ();
		// The denominator is the difference between consecutive table entries. For example, at
		// level 5 with entry 5 = 1500 and entry 4 = 900, the label reads playerShowExp followed by
		// "/600". Level 1 has no previous entry to subtract, so it uses its own entry whole.
		if (PlayerManager.me.playerLevel > 1) {
			if (PlayerManager.me.playerLevel == MAX_PLAYER_LEVEL) {
				// At level 80 the text is entry 79 minus entry 78 followed by "/ MAX", so the
				// current experience value is not shown.
				txtPlayerExp.text = (PlayerManager.instance.GetPlayerLevelUpData (PlayerManager.me.playerLevel - 1).exp 
									- PlayerManager.instance.GetPlayerLevelUpData (PlayerManager.me.playerLevel - 2).exp) + "/ MAX";
			} else {
				txtPlayerExp.text = PlayerManager.me.playerShowExp + "/" + (PlayerManager.instance.GetPlayerLevelUpData (PlayerManager.me.playerLevel).exp - 
										PlayerManager.instance.GetPlayerLevelUpData (PlayerManager.me.playerLevel - 1).exp);
			}
		} else {
			txtPlayerExp.text = PlayerManager.me.playerShowExp + "/" + PlayerManager.instance.GetPlayerLevelUpData (PlayerManager.me.playerLevel).exp;
		} 
		// Called with no argument; which level's data this returns is decided inside
		// PlayerManager.
		txtHeroLevelLimit.text = PlayerManager.instance.GetPlayerLevelUpData ().hero_max_lv.ToString ();
		txtPlayerId.text = PlayerManager.me.playerId.ToString ();
		// Inside a guild, the action label uses the quit_guild0 text and the guild's id and name
		// are shown. Otherwise the id label is cleared and the add_guild and add_not_guild texts
		// are used.
		if (GuildManager.instance.IsHaveGuild && GuildManager.instance != null) {
			txtGuild.text = JZWLEngine.Managers.OTManager.Get("quit_guild0");
			txtPlayerGuildID.text = GuildManager.instance.oneselfData.guildId.ToString ();
			txtPlayerGuild.text = GuildManager.instance.oneselfData.guildName;
		} else {
			txtGuild.text = JZWLEngine.Managers.OTManager.Get("add_guild");
			txtPlayerGuildID.text = string.Empty;
			txtPlayerGuild.text = JZWLEngine.Managers.OTManager.Get("add_not_guild");
		}
	}
	
	private void _OnBtnClose (GameObject go)
	{
		Audio.PlayClickClose ();
		PureMVC.Patterns.Facade.Instance.SendNotification ("HIDE_PLAYER_PANEL");
	}
	
	private void _OnBtnMotifyName (GameObject go)
	{
		Audio.PlayClickOk ();
		PureMVC.Patterns.Facade.Instance.SendNotification ("SHOW_MOTIFY_PLAYERNAME_PANEL");
	}
	
	private void _OnBtnMotifyPlayerIcon (GameObject go)
	{
		Audio.PlayClickOk ();
		PureMVC.Patterns.Facade.Instance.SendNotification ("SHOW_MOTIFY_PLAYERICON_PANEL");
	}
}
