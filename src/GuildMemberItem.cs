using UnityEngine;
using NetProtocol;
using PureMVC.Patterns;
using JZWLEngine.Managers;

/// <summary>
/// One row of the guild's member list or applier list. Clicking it asks for the player's guild
/// info, which opens GuildMemberInfoPanel with the actions for that kind of row.
/// </summary>
public class GuildMemberItem : MonoBehaviour
{
	public UILabel playerName;
	public UILabel level;
	public UILabel power;
	public UILabel office;
	public UILabel vip;
	public UISprite icon;
	public GameObject bg;

	private long _playerId;
	private int _type;

	void Start()
	{
		Pool.GetComponent<UIEventListener>(bg).onClick += _OnClickSelf;
	}

	void OnDestroy()
	{
		Pool.GetComponent<UIEventListener>(bg).onClick -= _OnClickSelf;
	}

	/// <summary>
	/// type is a GuildManager.GuildMemberInfoType: 1 an applier, who has no office, vip or icon
	/// yet, 2 a member.
	/// </summary>
	public void MemberInfo(Get_guild_memberDown data, int type)
	{
		_playerId = data.player_id;
		_type = type;
		playerName.text = data.player_name;
		level.text = data.player_lv.ToString();
		power.text = data.player_power.ToString();
		bool isMember = type == (int)GuildManager.GuildMemberInfoType.GUILD_MEMBER;
		office.gameObject.SetActive(isMember);
		vip.gameObject.SetActive(isMember);
		icon.gameObject.SetActive(isMember);
		if (isMember)
		{
			office.text = OTManager.Get("guild_office_" + data.office);
			vip.text = data.player_vip.ToString();
			icon.spriteName = data.player_icon.ToString();
		}
	}

	void _OnClickSelf(GameObject go)
	{
		Audio.PlayClickOk();
		Facade.Instance.SendNotification("GUILD_PLAYER_INFO", new long[] { _playerId, _type });
	}
}
