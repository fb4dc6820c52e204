/*
 * Mail list panel. On init it loads its two prompt strings, wires the buttons, warns when the
 * mailbox is full and fills one MailItem per mail. Read-all goes through a confirm dialog when any
 * mail has attachments and otherwise sends READ_ALL_MAIL at once. Cancel asks for the panel to be
 * hidden through a notification rather than closing itself.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using PureMVC.Core;
using JZWLEngine.Managers;

public class MailPanel : Panel 
{
    public Phalanx phalanx;
    public UIButton btnCancel;
    public UIButton btnReadAll;

    private string _sureToReceviceAllMail;
    private string _haveNoMail;

    /// <summary>
    /// This is recomputed by each UpdateMails and read by the read-all handler to decide whether to
    /// confirm first.
    /// </summary>
    private bool _ifHaveAttachments;

    protected override void _Init()
    {
        _sureToReceviceAllMail = OTManager.Get("sure_to_recevice_all_mail");
        _haveNoMail = OTManager.Get("no_mail");
        Pool.GetComponent<UIEventListener>(btnCancel.gameObject).onClick += _OnClickBtnCancel;
        Pool.GetComponent<UIEventListener>(btnReadAll.gameObject).onClick += _OnClickBtnReadAll;

        _CheckMailFull();
        UpdateMails();
    }
    /// <summary>
    /// 检查邮件是否已满
    /// </summary>
    private void _CheckMailFull()
    {
        //if mails arrive 100 , show Notify
        if(MailManager.instance.mails.Count >= 100)
        {
			GameObject notify = Pool.Get("GUI_Notify", Scene.Instance.uiLayer2D);
			notify.GetComponent<Notify>().SetNotify(OTManager.Get("mails_full"));
        }
    }

    public void UpdateMails()
    {
        _ifHaveAttachments = false;
        // Reset builds a single-column grid sized for MAX_MAIL_COUNT rows. The loop then indexes
        // the mail list by the grid's item count.
        phalanx.Reset(MailManager.MAX_MAIL_COUNT, 1, MailManager.instance.mails.Count);

        for (int i = 0; i < phalanx.items.Count; ++i)
        {
            phalanx.Get<MailItem>(i).UpdateMailItem(MailManager.instance.mails[i]);
            if(MailManager.instance.mails[i].mail_attach_items.Length > 0)
            {
                _ifHaveAttachments = true;
            }
        }
    }

    private void _OnClickBtnReadAll(GameObject go)
    {
        Audio.PlayClickOk();
        // 有未读邮件
        if (MailManager.instance.isHaveReadableMail)
        {
            if (_ifHaveAttachments)
            {
                GameObject confirmPanel = Pool.Get("GUI_Alert", Scene.Instance.uiLayer2D);
                // Confirm sends the read-all notification. Cancel only returns the alert to the
                // pool.
                confirmPanel.GetComponent<Alert>().SetAlertInfo(_sureToReceviceAllMail, () => 
				{
					Facade.Instance.SendNotification(MailNotes.READ_ALL_MAIL);
				}, 
				() => 
				{
					Pool.Recycle(confirmPanel);
				});
            }else{
 				Facade.Instance.SendNotification(MailNotes.READ_ALL_MAIL);
           }
        }
        else
        {
            GameObject notifyPanel = Pool.Get("GUI_Notify", Scene.Instance.uiLayer2D);
			notifyPanel.GetComponent<Notify>().SetNotify(_haveNoMail);
        }
    }
	
    private void _OnClickBtnCancel(GameObject go)
    {
        Audio.PlayClickClose();
        // Hiding is left to whoever handles HIDE_MAIL_PANEL.
        Facade.Instance.SendNotification(MailNotes.HIDE_MAIL_PANEL);
    }
    
    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(btnCancel.gameObject).onClick -= _OnClickBtnCancel;
        Pool.GetComponent<UIEventListener>(btnReadAll.gameObject).onClick -= _OnClickBtnReadAll;
    }
}
