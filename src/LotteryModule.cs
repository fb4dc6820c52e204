/*
 * Wires the lottery module into PureMVC: the mediator, the proxy, and LotteryCmd for the two
 * request notifications. _Dispose removes the same four registrations.
 */
using JZWLEngine.Managers.Helper;
using PureMVC.Patterns;

public class LotteryModule : BaseModule
{
    public LotteryModule() : base()
    {

    }
    protected override void _Start()
    {
        facade.RegisterMediator(new LotteryMediator());
        // Registering the proxy runs its OnRegister, which attaches the purchase-reply listener.
        facade.RegisterProxy(new LotteryProxy());
        facade.RegisterCommand(LotteryNotes.GET_LOTTERY_DATA, typeof(LotteryCmd));
        facade.RegisterCommand(LotteryNotes.BUY_LOTTERY_GOODS  , typeof(LotteryCmd));
    }

    protected override void _Dispose()
    {
        facade.RemoveMediator(LotteryMediator.Name);
        facade.RemoveProxy(LotteryProxy.NAME);
        facade.RemoveCommand(LotteryNotes.GET_LOTTERY_DATA);
        facade.RemoveCommand(LotteryNotes.BUY_LOTTERY_GOODS);
    }
}
