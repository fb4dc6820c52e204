/*
 * Wires the equipment strengthening feature into the facade on start and removes it on dispose.
 * Both request notifications map to the one command class, which looks up the proxy by name when
 * it runs. The proxy must therefore be registered before either notification is sent.
 */
using JZWLEngine.Managers.Helper;
using UnityEngine;

public class EquipmentStrengthenModule : BaseModule
{
	public EquipmentStrengthenModule() : base(null)
	{}
    # region Public Methods

    protected override void _Start()
	{
            facade.RegisterMediator(new EquipmentStrengthenMediator(_data as ItemGoods));
			facade.RegisterCommand(EquipmentStrengthenNotes.STRENGTHEN_FORGE, typeof(EquipmentStrengthenCmd));
			facade.RegisterCommand(EquipmentStrengthenNotes.STRENGTHEN_EQUIP, typeof(EquipmentStrengthenCmd));
			facade.RegisterProxy(new EquipmentStrengthenProxy());
	}

    protected override void _Dispose()
    {
        facade.RemoveMediator(EquipmentStrengthenMediator.NAME);
		facade.RemoveProxy(EquipmentStrengthenProxy.NAME);
		facade.RemoveCommand(EquipmentStrengthenNotes.STRENGTHEN_FORGE);
		facade.RemoveCommand(EquipmentStrengthenNotes.STRENGTHEN_EQUIP);
    }
	# endregion
}
