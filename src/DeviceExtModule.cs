/*
 * Module lifecycle hooks that register a new DeviceExtProxy with the facade on start and remove it
 * by its NAME on dispose.
 */
using JZWLEngine.Managers;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using JZWLEngine.Managers.Helper;
using NetProtocol;

public class DeviceExtModule : BaseModule
{
    public DeviceExtModule()
        : base(null)
    {
    }

    override protected void _Start()
    {
        facade.RegisterProxy(new DeviceExtProxy());
    }

    override protected void _Dispose()
    {
        facade.RemoveProxy(DeviceExtProxy.NAME);
    }
}
