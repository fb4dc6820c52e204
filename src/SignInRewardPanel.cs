/*
 * Reward rules popup: it shows a localized text and sends its hide notification when the mask is
 * clicked.
 */
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using JZWLEngine.Managers;

public class SignInRewardPanel : Panel
{
    public UILabel txtSignInReward;

  
    protected override void _Init()
    {
        txtSignInReward.text = OTManager.Get(LangTypeId.signin_reward);
        // Alpha 1/255 leaves the mask sprite practically invisible.
        Mask.GetComponent<UISprite>().color = new Color(1, 1, 1, (float)1 / 255);
    }

    protected override void _Dispose()
    {
        if(Mask!=null)
        Pool.GetComponent<UIEventListener>(Mask).onClick -= OnClickMask;
    }

    protected override void _Opened()
    {
        base._Opened();
        // Added on every open and removed in _Dispose; both steps are skipped when Mask is null.
        if(Mask!=null)
        Pool.GetComponent<UIEventListener>(Mask).onClick += OnClickMask;
    }
    void OnClickMask(GameObject go)
    {
        Facade.Instance.SendNotification(SignInNotes.HIDE_SIGNINREWARD_PANEL);
    }
}
