/*
 * Starts the enchanting feature by registering its proxy before its mediator, and removes both by
 * their NAME constants on dispose.
 */
using JZWLEngine.Managers;
using JZWLEngine.Managers.Helper;

public class EnchantingModule : BaseModule
{
    public EnchantingModule() : base(null)
    {

    }

    override protected void _Start()
    {
        facade.RegisterProxy(new EnchantingProxy());
        facade.RegisterMediator(new EnchantingMediator());
    }

    override protected void _Dispose()
    {
        facade.RemoveProxy(EnchantingProxy.NAME);
        facade.RemoveMediator(EnchantingMediator.NAME);
    }
}
