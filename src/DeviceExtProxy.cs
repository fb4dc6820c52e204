/*
 * PureMVC proxy registered under NAME, holding a token-sent flag, a check counter starting at zero
 * and a check-limit constant.
 */
using PureMVC.Patterns;
using JZWLEngine.Net.Protocol;
using JZWLEngine.Managers;
using UnityEngine;
using NetProtocol;
using PureMVC.Interfaces;

public class DeviceExtProxy : Proxy
{
    public static string NAME = "DeviceExtProxy";

    public const int MAX_TOKEN_CKECK_TIMES = 10;

    bool _tokenSent;
    int _tokenCheckTimes = 0;

    public DeviceExtProxy()
        : base(NAME)
    {
    }
}
