/*
 * Panel with one button that swaps the setup view for the mail-binding view through two facade
 * notifications.
 */
using UnityEngine;
using PureMVC.Patterns;

public class SetupPanel : Panel
{
    public UIButton btnBindMail;

	protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(this.btnBindMail).onClick += this._OnClickBtnBindMail;
	}

    private void _OnClickBtnBindMail(GameObject go)
    {
        // PureMVC sends notifications synchronously, so the setup panel is hidden before the
        // bind-mail panel is shown.
        Facade.Instance.SendNotification("SETUP_HIDE");
        Facade.Instance.SendNotification("SHOW_BIND_MAIL");
    }

	protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(this.btnBindMail).onClick -= this._OnClickBtnBindMail;
	}
}
