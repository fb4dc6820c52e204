/*
 * Proxy with no state and empty hooks. The new NAME hides the base constant and is the key the
 * module registers and removes it by.
 */
using PureMVC.Patterns;


    public class SuperLotteryProxy : Proxy
    {
        public new static string NAME = "SuperLotteryProxy";

        public SuperLotteryProxy():base(NAME)
        { }

        public override void OnRegister()
        {
        }
        
        public override void OnRemove()
        {
        }

    }
