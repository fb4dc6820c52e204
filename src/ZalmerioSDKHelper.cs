/*
 * Plain SDKParent that only adds the Facebook helper component in Awake and keeps every other base
 * hook.
 */
using UnityEngine;

public class ZalmerioSDKHelper : SDKParent
{

    protected override bool _useChartboost
    {
        get { return false; }
    }

    protected override bool _useFacebookHelp
    {
        get { return true; }
    }

    protected override bool _useJPush
    {
        get { return false; }
    }
} 
