/*
 * Fills one row of the guild-fight enemy list and starts an attack from it. EnemyItemInfo stores
 * the enemy's data and sets labels, buff display and button state. Clicking the row opens a detail
 * popup. Clicking attack checks remaining attacks and enemy status before opening the formation
 * module, whose callbacks send the attack or just restore the parent's buff effects.
 */
using UnityEngine;
using System.Collections.Generic;
using NetProtocol;
using PureMVC.Patterns;
using JZWLEngine.Managers;

public class GuildFightEnemyItem : MonoBehaviour 
{
	public UILabel 		playerName;
	public UILabel 		level;
	public UILabel		Combat;
	public UILabel		earnings;
	public UIButton 	offeniveBtn;
	public UILabel		prompt;
	public GameObject 	bg	;
	public UISprite 	spriteBuff;
	public UILabel		labelBuff;
	public UISprite		spriteIcon;
	public List<GameObject>	buffEffects;
	public UILabel		labelAttackBtn;

	private string 			_enemyGuildName;
	private GuildFightPanel _parent;
	private long 	playerId;
	private EnemyPlayerInfo _enemyPlayerInfo;



	public GuildFightPanel parent
	{
		get {return _parent;}
		set {_parent = value;}
	}

	void Start()
	{
		// Subscribed here and removed in OnDestroy, so each handler is attached once per object
		// lifetime.
		Pool.GetComponent<UIEventListener>(offeniveBtn).onClick += OnClickFight;
		Pool.GetComponent<UIEventListener>(bg).onClick += _OnClickSelf;
	}

	void OnDestroy()
	{
		Pool.GetComponent<UIEventListener>(offeniveBtn).onClick -= OnClickFight;
		Pool.GetComponent<UIEventListener>(bg).onClick -= _OnClickSelf;
		parent = null;
	}

	private void _OnClickSelf(GameObject go)
	{
		
		Audio.PlayClickOk ();
		GameObject goPopUp 	  = Pool.Get ("GUI_GuildEnemyMemberInfo", Scene.Instance.uiLayer2D);
		GuildEnemyMemberInfoPanel panel	  = goPopUp.GetComponent<GuildEnemyMemberInfoPanel> ();
		panel.UpdateContent (_enemyPlayerInfo, _enemyGuildName);
	}



	public void OnClickFight(GameObject go)
	{
		// Check if this enemy is attackable.
		Audio.PlayClickOk ();
		JZLog.Log(	"atkTimes: " + GuildManager.instance.oneselfData.atkTimes);
		// Checks run in order: no attacks left, then enemy status 1, then status 0; any other
		// status reaches the formation step.
		if(GuildManager.instance.oneselfData.atkTimes <= 0)
		{
			JZLog.Log("atkTimes: " + GuildManager.instance.oneselfData.atkTimes);
			Hint.Show( OTManager.Get("guild_fight_times_out" ));//"你的攻击需求已经达到上限啦！"
			return ;
		}
		if (_enemyPlayerInfo.canFight == 1) 
		{
			Hint.Show(OTManager.Get("guild_fight_opp_in_protecting") );//"对方正处于免战状态，不能攻击！"
			return ;
		}
		if (_enemyPlayerInfo.canFight == 0) 
		{
			Hint.Show(OTManager.Get("guild_fight_opp_in_fight"));//"对方正处于攻防战中，不能攻击！"
			return ;
		}

		if (parent != null) {
			// Buff effects stay hidden while the formation module is open; both formation
			// callbacks turn them back on.
			parent.DeActivateBuffEffects ();
		}
		ModuleManager.instance.AddAdditionalModule (typeof (FormationModule), new MutualFormation () { 
				type = 2,
				onConfirm = _OnFormationComplete,
				onCancel = _OnForamtionCancel});
	}
	
	/// <summary>
	/// When formation is completed, we need to the initiative to attack.
	/// </summary>
	private void _OnFormationComplete()
	{
		if (parent != null) {
			parent.ActivateBuffEffects ();
		}
		// Name and level go into static GuildProxy fields before the request is sent; cancelling
		// clears only the name.
		GuildProxy.fightingEnemyName = _enemyPlayerInfo.nickname;
		GuildProxy.fightingEnemyLevel = _enemyPlayerInfo.level;
		// Two-element payload: this enemy's player id, then its icon id.
		Facade.Instance.SendNotification ("GUILD_FIGHT_OFFENIVE", new long[] { playerId, _enemyPlayerInfo.icon });
	}
	
	private void _OnForamtionCancel()
	{
		if (parent != null) {
			parent.ActivateBuffEffects ();
		}
		GuildProxy.fightingEnemyName = null;
		JZLog.Log ("do something when close formation");
	}

	public void EnemyItemInfo(EnemyPlayerInfo data,string enemyGuildName = "")
	{
		playerId		= data.playerId;
		playerName.text = data.nickname;
		level.text		= data.level.ToString ();
		Combat.text		= data.power.ToString ();
		prompt.text 	= data.point.ToString ();
		_enemyGuildName = enemyGuildName;
		_enemyPlayerInfo = data;
		spriteIcon.spriteName = data.icon.ToString ();
		_UpdateBuff (data);
		// A status outside these three leaves the button label and enabled state as an earlier
		// call set them.
		switch ((GuildManager.GuildFightEnemyStatus)data.canFight)
		{
		case GuildManager.GuildFightEnemyStatus.GUILD_ENEMY_MEMBER_STATUS_IN_FIGHT:
			labelAttackBtn.text = OTManager.Get ("button_label_in_battle");//"战斗中";
			offeniveBtn.isEnabled = false;
			break;
		case GuildManager.GuildFightEnemyStatus.GUILD_ENEMY_MEMBER_STATUS_IN_RECOVER:
			labelAttackBtn.text = OTManager.Get ("button_label_recover");//"修\n整";
			offeniveBtn.isEnabled = false;
			break;
		case GuildManager.GuildFightEnemyStatus.GUILD_ENEMY_MEMBER_STATUS_IN_IDLE:
			labelAttackBtn.text = OTManager.Get ("button_label_attack");//"攻\n击";
			offeniveBtn.isEnabled	= true;
			break;
		default:
			break;
		}
	}

	private void _UpdateBuff(EnemyPlayerInfo data)
	{
		// Zero or less hides both buff widgets; otherwise the label shows the raw value with a
		// percent sign, so 30 shows 30%.
		if (data.buff <= 0)
		{
			spriteBuff.gameObject.SetActive(false);
			labelBuff.gameObject.SetActive(false);

		}
		else
		{
			spriteBuff.gameObject.SetActive(true);
			labelBuff.gameObject.SetActive(true);
			labelBuff.text = data.buff + "%";
		}
	}

	private void _UpdateBuffEffects(EnemyPlayerInfo data)
	{
		// Integer division groups the buff in steps of 15: buff 50 gives 3 and index 2, buff 100
		// gives 6 and index 3, while buff below 15 or from 105 up gives index 4.
		int buffNum = data.buff / 15;
		int buffIndex;
		if (buffNum == 1) {
			buffIndex = 1;
		} else if (buffNum > 1 && buffNum <= 3) {
			buffIndex = 2;
		} else if (buffNum > 3 && buffNum <= 6) {
			buffIndex = 3;
		} else {
			buffIndex = 4;
		}
		_ActiveBuffEffects (buffIndex);
	}
	
	private void _ActiveBuffEffects(int index)
	{
		// Only the effect at index is switched on; an index past the end leaves all off.
		for (int i = 0; i < buffEffects.Count; i++) {
			if(i == index)
			{
				buffEffects[i].SetActive(true);
			}
			else
			{
				buffEffects[i].SetActive(false);
			}
		}
	}
}
