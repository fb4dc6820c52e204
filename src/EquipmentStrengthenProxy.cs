/*
 * Sends forge and equip requests to the server and turns server and manager events into
 * notifications. OnRegister subscribes to hero updates, forging success and the wear-equip reply,
 * and OnRemove drops the same three. The proxy must be registered through the facade for any
 * callback to fire. A successful equip reply (code 0) closes both forging panels.
 */
using ProtoBuf;
using JZWLEngine;
using JZWLEngine.Managers;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using NetProtocol;

public class EquipmentStrengthenProxy : Proxy
{
    #region Properties
	public static new string NAME = "EquipmentStrengthenProxy";
	private int isFroging = 0;
	#endregion
    #region Constructor

    public EquipmentStrengthenProxy() : base(NAME) { }
	
	#endregion
	
    #region Inherited Methods	
	
    public override void OnRegister()
    {
		EventManager.instance.AddEventListener<System.Action>(HeroManager.instance,"UPDATE_HERO",_OnHeroUpdated);
		EventManager.instance.AddEventListener<System.Action>(ItemManager.instance,"STRENGTHEN_EQUIPMENT_FORGING_SUCCESS",_OnForgingComplete);
		ProtocolManager.AddListener(PackageType.WEAR_EQUIP, _OnEquipComplete);
    }
	
	void _OnHeroUpdated ()
	{
		SendNotification(EquipmentStrengthenNotes.STRENGTHEN_HERO_UPDATED);
	}
	
	public override void OnRemove()
	{
		EventManager.instance.RemoveEventListener<System.Action>(HeroManager.instance,"UPDATE_HERO",_OnHeroUpdated);
		EventManager.instance.RemoveEventListener<System.Action>(ItemManager.instance,"STRENGTHEN_EQUIPMENT_FORGING_SUCCESS",_OnForgingComplete);
		ProtocolManager.RemoveListener(PackageType.WEAR_EQUIP, _OnEquipComplete);
    }
    # endregion
	
	#region Public Methods
	public void RequestToForge(int goodsId)
	{
		var proto = new EquipmentForgingComplete
		{
			id = goodsId
		};
		
		ProtocolManager.instance.SendMessage(PackageType.FORGING_EQUIPMENT,proto);
	}
	
	public void RequestToEquip(object[] args)
	{
		int goodsId = (int)args[0];
		// args[1] must hold a boxed byte, because unboxing a boxed int as byte throws.
		// ForgingPanel casts the slot to byte before sending for this reason.
		byte pos = (byte)args[1];
		var proto = new WearEquipmentUp
		{
			id = goodsId,
			pos = pos  
		};
		
		ProtocolManager.instance.SendMessage(PackageType.WEAR_EQUIP,proto);
	}
	
	#endregion

	#region 网络回调

	private void _OnEquipComplete(params object[] args)
	{
		// The first reply argument is the result code; any non-zero code leaves the panels open.
		var code = (int)args[0];

		if (code == 0) {
    	    SendNotification(EquipmentStrengthenNotes.STRENGTHEN_HIDE_FORGING_PANEL_REAL);
    	    SendNotification(EquipmentStrengthenNotes.STRENGTHEN_HIDE_FORGING_PANEL);
		} else {
			
		}
	}
	
	private void _OnForgingComplete()
	{
		Audio.PlayClip("MakeEquit");
	}
	#endregion
}
