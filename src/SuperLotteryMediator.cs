/*
 * Lottery mediator registered under NAME. It lists no notification interests, so
 * HandleNotification receives nothing and its switch holds only an empty default.
 */
using System.Collections.Generic;
using PureMVC.Patterns;
using PureMVC.Interfaces;

using NetProtocol;

using JZWLEngine.Managers;


    public class SuperLotteryMediator : Mediator
    {
        public static string NAME = "SuperLotteryMediator";
        /// <summary>
        /// NAME goes to the base here and is also the key SuperLotteryModule uses to remove it.
        /// </summary>
        public SuperLotteryMediator():base(SuperLotteryMediator.NAME)
        {

        }
        public override void OnRegister()
        {
            base.OnRegister();
        }
        public override void OnRemove()
        {
            
        }
        public override IList<string> ListNotificationInterests()
        {
            return new List<string>();
        }

        public override void HandleNotification(INotification notification)
        {
            switch (notification.Name)
            {
                default:
                    break;
            }
        }

    }
