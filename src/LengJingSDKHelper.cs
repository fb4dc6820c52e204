/*
 * Android helper that enables only JPush and forwards auto-login, exit, pre-destroy, logout, extra
 * user data and purchases straight to Java methods on the current activity. _InitPlatform is
 * empty, so Start does only the delegate and JPush setup.
 */
using UnityEngine;

public class LengJingSDKHelper : AndriodSDKParent
{
    protected override bool _useChartboost
    {
        get { return false; }
    }

    protected override bool _useFacebookHelp
    {
        get { return false; }
    }

    protected override bool _useJPush
    {
        get { return true; }
    }

    public override void _InitPlatform()
    {
    }

    public override void AutoLogin()
    {
        javaObject.Call("cgAutoLogin");
    }

    protected override string _GetUserInfo()
    {
        string userInfoResult = javaObject.Call<string>("cgGetUserInfo");
        return userInfoResult;
    }

    public override void DoExit()
    {
        javaObject.Call("doExit");
    }

    public override void BeforeDestory()
    {
        javaObject.Call("beforeDestory");
    }

    public override void LoginOut()
    {
        javaObject.Call("doLogout");
    }

    public override void SendUserInfoTo(string message)
    {
        javaObject.Call("doSetExtData", message);
    }

    public override void Buy(params string[] info)
    {
        // Only info[0] and info[1] are passed to doCharge; any third entry is ignored.
        javaObject.Call("doCharge", info[0], info[1]);
    }

}
