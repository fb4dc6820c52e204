/*
 * Registers the lottery proxy and mediator on start and removes them on dispose.
 */
using PureMVC.Patterns;
using PureMVC.Interfaces;
using JZWLEngine.Managers.Helper;
using UnityEngine;


    public class SuperLotteryModule : BaseModule
    {
        public SuperLotteryModule():base()
        { }
        protected override void _Start()
        {
            facade.RegisterProxy(new SuperLotteryProxy());
            facade.RegisterMediator(new SuperLotteryMediator());
        }
        protected override void _Dispose()
        {
            // Removal runs in reverse order of registration, mediator before proxy, each found by
            // its NAME.
            facade.RemoveMediator(SuperLotteryMediator.NAME);
            facade.RemoveProxy(SuperLotteryProxy.NAME);
         }
    }
