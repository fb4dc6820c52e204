/*
 * Module whose start and dispose steps are empty, so it registers no proxy or mediator.
 */
using JZWLEngine.Managers.Helper;
using UnityEngine;

    public class SocialModule : BaseModule
    {

        public SocialModule():base()
        { }

        protected override void _Start()
        {
        }

        protected override void _Dispose() 
        {
        }
    }
