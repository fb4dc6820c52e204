/*
 * Wires the backpack feature into the facade. _Start registers the mediator, the proxy and the
 * command mappings, and _Dispose removes each of them by the same names. Four notification names
 * map to BackPackCmd, but only SELL_GOODS and USE_GOODS lead to work there.
 */
using JZWLEngine.Managers.Helper;
using JZWLEngine.Net.Protocol;
using JZWLEngine.Managers;
using NetProtocol;

/// <summary>
/// 背包模块
/// </summary>
public class BackPackModule : BaseModule
{
    public BackPackModule()
        : base(null)
    { }

    protected override void _Start()
    {
        facade.RegisterMediator(new BackPackMediator());

        // Registering the proxy runs its OnRegister, which subscribes the network and item-update
        // listeners.
        facade.RegisterProxy(new BackPackProxy());

        // BackPackCmd.NAME and ARRANGE_BACKPACK reach the command's default case.
        facade.RegisterCommand(BackPackCmd.NAME, typeof(BackPackCmd));
        facade.RegisterCommand(BackPackNotes.ARRANGE_BACKPACK, typeof(BackPackCmd));
        facade.RegisterCommand(BackPackNotes.SELL_GOODS, typeof(BackPackCmd));
        facade.RegisterCommand(BackPackNotes.USE_GOODS, typeof(BackPackCmd));
    }

    protected override void _Dispose()
    {
        facade.RemoveMediator(BackPackMediator.NAME);

        facade.RemoveProxy(BackPackProxy.NAME);

        facade.RemoveCommand(BackPackCmd.NAME);
        facade.RemoveCommand(BackPackNotes.ARRANGE_BACKPACK);
        facade.RemoveCommand(BackPackNotes.SELL_GOODS);
        facade.RemoveCommand(BackPackNotes.USE_GOODS);
    }
}
