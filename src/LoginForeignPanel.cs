/*
 * Shows the overseas sign-in panel with two buttons. Each button records a different lorvara
 * platform in GameConfig.PLATFORM and then opens the SDK's Facebook login view. The result comes
 * back through SDKHelper to LoginProxy, which recycles this panel on success. RegistOnClose and
 * LoginCallback provide a one-shot close callback that runs before the panel returns to the pool.
 */
using System;
using JZWLEngine.Managers;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

/// <summary>
///  海外默认界面，使用Facebook进行快捷登陆；
/// </summary>
public class LoginForeignPanel : Panel
{
    private Action _onClose;
    public UIButton btnFacebookLogin;
    public UIButton btnFastLogin;

    public UISprite imgGameCenterIcon;
    public UISprite imgGooglePlayIcon;

    protected const string MEINFO = "/v2.2/me";
    private const string appStore = "gamecenter";
    private const string googlePlay = "googleplay";

    public UILabel txtButtonName;

    private string _userId;
    private string _accessToken;

    public void RegistOnClose(Action onClose)
    {
        _onClose = onClose;
    }

    /// <summary>
    /// Before start, the Google Play icon and the googleplay label are shown and the Game Center
    /// icon is hidden.
    /// </summary>
    protected override void _PreStart()
    {
        imgGameCenterIcon.gameObject.SetActive(false);
        imgGooglePlayIcon.gameObject.SetActive(true);
        txtButtonName.text = googlePlay;
    }

    private void SetInt()
    {
        Debug.Log("SetInt");
        btnFacebookLogin.enabled = true;
    }


    /// <summary>
    /// Pauses the game by setting Time.timeScale to 0 while hidden and restores it to 1 when shown
    /// again.
    /// </summary>
    private void OnHideUnity(bool isGameShow)
    {
        if (!isGameShow)
        {
            Time.timeScale = 0;
        }
        else
        {
            Time.timeScale = 1;
        }
    }

    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(btnFacebookLogin).onClick += _OnClickBtnLogin;
        Pool.GetComponent<UIEventListener>(btnFastLogin).onClick += _OnClickFastLogin;
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(btnFacebookLogin).onClick -= _OnClickBtnLogin;
        Pool.GetComponent<UIEventListener>(btnFastLogin).onClick -= _OnClickFastLogin;
    }

    /// <summary>
    /// The callback is cleared after its single run, so recycling and reusing the panel cannot call
    /// it again.
    /// </summary>
    private void LoginCallback()
    {
        Debug.Log("LoginCallback");
        if (_onClose != null)
        {
            _onClose();
            _onClose = null;
        }
        Pool.Recycle(gameObject);
    }

    private void OnLoggedIn()
    {
    }

    private void _OnClickBtnLogin(GameObject go)
    {
        GameConfig.PLATFORM = Platform.lorvara_facebook;
        SDKHelper.instance.ShowFBLoginView();
    }

    /// <summary>
    /// Opens the same login view as the Facebook button. Only the platform value recorded
    /// beforehand differs, and LoginProxy later sends it as the platform name in the server-list
    /// request.
    /// </summary>
    private void _OnClickFastLogin(GameObject go)
    {
        GameConfig.PLATFORM = Platform.lorvara_googleplay;
        SDKHelper.instance.ShowFBLoginView();
    }
}
