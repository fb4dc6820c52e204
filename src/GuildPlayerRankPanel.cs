/*
 * Shows the per-player guild ranking, which is requested with a GUILD_PLAYER_RANK notification on
 * init and drawn by ShowRank.
 */
using JZWLEngine;
using JZWLEngine.Managers;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using NetProtocol;
using UnityEngine;
public class GuildPlayerRankPanel : Panel {
	public Phalanx constent;
	public UIButton closeBtn;
	GuildFightPanel _parent;
	/// <summary>
	/// Setting this turns the parent's buff effects off; _Dispose turns them back on and clears the
	/// reference.
	/// </summary>
	public GuildFightPanel parent{
		set{
			_parent = value;
			_parent.DeActivateBuffEffects();
		}
		get{
			return _parent;
		}
	}
	protected override void _Init ()
	{
		Facade.Instance.SendNotification("GUILD_PLAYER_RANK");
		Pool.GetComponent<UIEventListener>(closeBtn).onClick += this._OnClickBtnClose;
	}
	protected override void _Dispose ()
	{
		if(_parent!=null){
			_parent.ActivateBuffEffects();
			_parent = null;
		}
		Pool.GetComponent<UIEventListener>(closeBtn).onClick -= this._OnClickBtnClose;
	}
	void _OnClickBtnClose(UnityEngine.GameObject go){
		Audio.PlayClickClose();
		this.ToClosePanel();
	}
	public void ShowRank(Guild_player_rankDown[] data){
		JZLog.Log("RANK");
		if(data != null){
			constent.Reset(data.Length,1,data.Length+1);
			for(int i = 0; i<data.Length;i++)
			{
				// Rows are placed by rank_index, not by array order: rank 1 goes to slot 0, so
				// each rank must lie in 1..data.Length.
				int index = data[i].rank_index;
				GuildPlayerRankItem item = constent.Get(index-1).GetComponent<GuildPlayerRankItem>();
				item.UpdataData(data[i]);
			}
		}
	}
}
