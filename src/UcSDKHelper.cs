/*
 * Android helper with no extra SDK components. It forwards logout, exit, extra user data, purchase
 * and user info to Java, and reports login success as soon as the login view is requested.
 */
using UnityEngine;
public class UcSDKHelper : AndriodSDKParent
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
        get { return false; }
    }

    public override void SendUserInfoTo(string message)
    {
        javaObject.Call("doSetExtData", message);
    }

    public override void LoginOut()
    {
        javaObject.Call("doUcSdkLogout");
    }

    public override void DoExit()
    {
        javaObject.Call("ucSdkExit");
    }

    /// <summary>
    /// Only info[2] is passed to doCharge, yet info still needs at least three entries.
    /// </summary>
    public override void Buy(string[] info)
    {
        string p_id = info[0];
        string p_price = info[1];
        string p_server_user_str = info[2];
        javaObject.Call("doCharge", p_server_user_str);
    }

    protected override string _GetUserInfo()
    {
        string userInfoResult = javaObject.Call<string>("cgGetUserInfo");
        return userInfoResult;
    }

    public override void ShowLoginView()
    {
        SDKHelper.instance.OnMessage(SDKParent.MSG_LOGIN_SUCCESS);
    }
}
