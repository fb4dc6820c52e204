/*
 * Panel that shows the current account's user id and mail, and turns its two button clicks into
 * facade notifications. _Init attaches the click handlers and fills both labels, and _Dispose
 * detaches the same two handlers.
 */
using UnityEngine;
using PureMVC.Patterns;
using JZWLEngine.Managers;

 
public class MailBindedPanel : Panel
{
    public UILabel txtAccount;
    public UILabel txtMail;

    public UIButton btnBackPsd;
    public UIButton btnOK;
  
	protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(this.btnBackPsd).onClick += this._OnClickBtnBackPsd;
        Pool.GetComponent<UIEventListener>(this.btnOK).onClick += this._OnClickBtnOK;

        // Labels are filled only once, at init, so later account changes show only after the panel
        // is initialised again.
        this.txtAccount.text = AccountManager.instance.account.userId.ToString();
        this.txtMail.text = AccountManager.instance.account.mail.ToString();
	}


    private void _OnClickBtnOK(GameObject go)
    {
        Facade.Instance.SendNotification("HIDE_BIND_MAIL");
    }
    

    private void _OnClickBtnBackPsd(GameObject go)
    {
        Facade.Instance.SendNotification("BACK_PSD");
    }


    protected override void _Dispose()
    {
       
        Pool.GetComponent<UIEventListener>(this.btnOK).onClick -= this._OnClickBtnOK;
        Pool.GetComponent<UIEventListener>(this.btnBackPsd).onClick -= this._OnClickBtnBackPsd;
    }
    
}
