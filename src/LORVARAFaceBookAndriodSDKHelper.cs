/*
 * Android helper that turns on the JPush, Chartboost and Facebook helper components and routes
 * init, login, auto-login and purchase by GameConfig.PLATFORM. On lorvara_googleplay each call
 * goes to a Java method. On lorvara_facebook, login shows an in-game panel whose close reports
 * MSG_LOGIN_SUCCESS, and auto-login reports failure at once.
 */
using UnityEngine;

public class LORVARAFaceBookAndriodSDKHelper : AndriodSDKParent
{
    protected override bool _useFacebookHelp
    {
        get { return true; }
    }

    protected override bool _useJPush
    {
        get { return true; }
    }

    protected override bool _useChartboost
    {
        get { return true; }
    }


    public override void _InitPlatform()
    {
        Debug.Log("LORVARAFaceBookAndriodSDKHelper_InitPlatform");
        // Passes the service URL together with the game id and game key from GameConfig to the
        // Java cgInit.
        javaObject.Call("cgInit", "http://203.0.113.10:8090/cxf/wsInterface/", GameConfig.PLATFORM_GAMEID_OUT, GameConfig.PLATFORM_GAMEKEY);
    }

    public override void ShowLoginView()
    {
        switch (GameConfig.PLATFORM)
        {
            case Platform.lorvara_googleplay:
                javaObject.Call("cgShowLoginView");
                break;

            case Platform.lorvara_facebook:
                GameObject g = Pool.Get("GUI_LoginPanelForeign", Scene.Instance.uiLayer2D);

                g.GetComponent<LoginForeignPanel>().RegistOnClose(() =>
                {
					Debug.Log(" login_foreign is closing ....");
                    _OnMessage(MSG_LOGIN_SUCCESS);
                });

                // Hides the entry view's logo and enter button once the foreign login panel is
                // shown.
                UIUtil.GetPanel<EnterView>().GoLogo.SetActive(false);
                UIUtil.GetPanel<EnterView>().btnEnter.gameObject.SetActive(false);
                break;
            default:
                break;
        }

    }

    protected override string _GetUserInfo()
    {
        string userInfoResult = javaObject.Call<string>("cgGetUserInfo");
        return userInfoResult;
    }

    public override void AutoLogin()
    {
        switch (GameConfig.PLATFORM)
        {
            case Platform.lorvara_googleplay:
                javaObject.Call("cgAutoLogin");
                break;

            // Auto-login is not attempted on this platform; failure is reported so the game falls
            // back to the login view.
            case Platform.lorvara_facebook:
                SDKHelper.instance.LoginFail();
                break;
        }
    }

    public override void Buy(params string[] info)
    {
        // Stores info[2] on SDKHelper before the switch, so it is kept even on platforms that skip
        // the purchase call. info needs at least three entries, or an IndexOutOfRangeException is
        // thrown.
        SDKHelper.instance.buy_exInfo = info[2];
        switch (GameConfig.PLATFORM)
        {
            case Platform.lorvara_googleplay:
            case Platform.lorvara_facebook:
                javaObject.Call("cgStartBuyPage", info[0], info[1], info[2]);
                break;

            default:
                break;
        }
    }


    public override void UpdateApp(string url)
    {
        javaObject.Call("goUpdating");
    }
}
