/*
 * Declares an empty social proxy and SocialInfoMsg, a plain record of one 64-bit id and six
 * boolean flags.
 */
using System;
using PureMVC.Patterns;

using NetProtocol;


    public class SocialProxy:Proxy
    {
    }

    public class SocialInfoMsg
    {
        public Int64 Id;

        public bool present;

        public bool presentBe;

        public bool extract;

        public bool abandon;

        public bool claim;

        public bool claimBe;
    }
