/*
 * Module lifecycle for the hero feature: starting registers HeroProxy and HeroMediator with the
 * facade, and disposing removes both by name.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using JZWLEngine.Managers;

public class HeroModule:JZWLEngine.Managers.Helper.BaseModule
{
    public HeroModule():base(null)
    {
    }

    protected override void _Start()
    {
        facade.RegisterProxy(new HeroProxy());
        facade.RegisterMediator(new HeroMediator());
    }

    protected override void _Dispose()
    {
        facade.RemoveProxy(HeroProxy.NAME);
        facade.RemoveMediator(HeroMediator.NAME);
    }
}
