/*
 * Registers UIProxy and UIMediator when the module starts, and removes both by name when it is
 * disposed.
 */
using JZWLEngine.Managers.Helper;

public class UIModule : BaseModule
{
    public UIModule () : base (null)
    {
       
    }

    protected override void _Start ()
    {
        facade.RegisterProxy (new UIProxy ());
        facade.RegisterMediator (new UIMediator ());
    }

    protected override void _Dispose ()
    {
        facade.RemoveProxy (UIProxy.NAME);
        facade.RemoveMediator (UIMediator.NAME);
    }
}
