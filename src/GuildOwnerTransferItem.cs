using UnityEngine;
using PureMVC.Patterns;
using JZWLEngine.Managers;

/// <summary>
/// One member row of the owner transfer list. The owner picks a member and confirms to hand the
/// guild over; the list refreshes on the GUILD_UPDATE_MEMBERS the transfer reply raises.
/// </summary>
public class GuildOwnerTransferItem : MonoBehaviour
{
	public UILabel playerName;
	public UILabel level;
	public UILabel power;
	public UILabel office;
	public UISprite icon;
	public UIButton transferBtn;

	private long _playerId;
	private string _playerName;

	void Start()
	{
		Pool.GetComponent<UIEventListener>(transferBtn).onClick += _OnClickTransferBtn;
	}

	void OnDestroy()
	{
		Pool.GetComponent<UIEventListener>(transferBtn).onClick -= _OnClickTransferBtn;
	}

	/// <summary>
	/// data is a GuildManager.MemberData row: 0 office, 1 player_id, 2 name, 3 level, 4 power,
	/// 5 icon, 6 vip. type is the GuildMemberInfoType of the row; this list only holds members.
	/// </summary>
	public void MemberInfo(object[] data, int type)
	{
		_playerId = (long)data[1];
		_playerName = (string)data[2];
		playerName.text = _playerName;
		level.text = data[3].ToString();
		power.text = data[4].ToString();
		office.text = OTManager.Get("guild_office_" + data[0]);
		icon.spriteName = data[5].ToString();
		// Only the owner may transfer, and not to himself.
		transferBtn.gameObject.SetActive(GuildManager.instance.IsChairman && _playerId != PlayerManager.me.playerId);
	}

	void _OnClickTransferBtn(GameObject go)
	{
		Audio.PlayClickOk();
		long playerId = _playerId;
		GameObject alertGui = Pool.Get("GUI_Alert", Scene.Instance.uiLayer2D);
		alertGui.GetComponent<Alert>().SetAlertInfo(OTManager.Get("guild_if_transfer_owner", _playerName), () =>
		{
			Facade.Instance.SendNotification("TRANSFER_GUILD", playerId);
		}, null);
	}
}
