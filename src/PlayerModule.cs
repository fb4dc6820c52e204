/*
 * Wires the player feature into the facade when the module starts and unwires it when it is
 * disposed. _Start registers PlayerMediator and PlayerProxy and maps both MOTIFY notes to
 * PlayerCmd; _Dispose removes the same four entries by name.
 */
using JZWLEngine.Managers.Helper;


public class PlayerModule : BaseModule
{
	public PlayerModule() : base(null)
	{
	}

	protected override void _Start()
	{
        
		facade.RegisterMediator(new PlayerMediator());
		facade.RegisterProxy(new PlayerProxy());
		// Both note names map to the same command type, so each needs its own registration and its
		// own removal.
		facade.RegisterCommand(PlayerNote.MOTIFY_PLAYERICON, typeof(PlayerCmd));
        facade.RegisterCommand(PlayerNote.MOTIFY_PLAYERNAME, typeof(PlayerCmd));
	}

	protected override void _Dispose()
	{
		facade.RemoveMediator(PlayerMediator.NAME);
		facade.RemoveProxy(PlayerProxy.NAME);
		facade.RemoveCommand(PlayerNote.MOTIFY_PLAYERICON);
        facade.RemoveCommand(PlayerNote.MOTIFY_PLAYERNAME);
	}
}
