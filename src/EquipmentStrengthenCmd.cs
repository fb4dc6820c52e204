/*
 * Routes two equipment notifications to the proxy. A forge request carries an int goods id as its
 * body, and an equip request carries an object array that is passed on unchanged.
 */
using NetProtocol;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class EquipmentStrengthenCmd : SimpleCommand
{
    #region Properties

    public static new string NAME = "EquipmentStrengthenCmd";

    #endregion
	
	# region Public Methods
	public override void Execute(INotification notification)
	{
		var proxy = Facade.RetrieveProxy(EquipmentStrengthenProxy.NAME) as EquipmentStrengthenProxy;
		
		switch (notification.Name) 
		{
			case EquipmentStrengthenNotes.STRENGTHEN_FORGE:
				// A body that is not a boxed int throws InvalidCastException here.
				proxy.RequestToForge((int)notification.Body);
				break;
			case EquipmentStrengthenNotes.STRENGTHEN_EQUIP:
				proxy.RequestToEquip(notification.Body as object[]);
				break;
			default:
				break;
		}
	}
	# endregion
}
