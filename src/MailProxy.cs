/*
 * Connects mail network and manager events to PureMVC notifications and sends read requests.
 * OnRegister adds three listeners and OnRemove removes the same three. The READ_MAIL reply becomes
 * READ_MAIL_COMPLETE on success, and MailManager list updates become UPDATE_MAILS. Content updates
 * become SHOW_MAIL_DETAILS_PANEL only while a mail id is waiting to be shown.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using JZWLEngine.Managers;
using JZWLEngine.Net.Protocol;

public class MailProxy : Proxy
{
    public static new string NAME = "MailProxy";

    public MailProxy(): base(NAME)
    {
    }

    #region Override PtureMVC.Patterns.Proxy methods

    public override void OnRegister()
    {
        ProtocolManager.AddListener<PtAction>((int)NetProtocol.PackageType.READ_MAIL, _OnReadMailComplete);
        EventManager.AddListener<System.Action>(MailManager.instance, MailManager.UPDATE_MAILS, _OnMailUpdates);
        EventManager.AddListener<System.Action>(MailManager.instance, MailManager.UPDATE_MAIL_CONTENTS, _OnMailContentsUpdates);
    }

    #endregion

    #region Events Updates

    private void _OnMailUpdates()
    {
        SendNotification(MailNotes.UPDATE_MAILS);
    }

    /// <summary>
    /// A failed reply is only logged, and no notification is sent.
    /// </summary>
    private void _OnReadMailComplete(int errCode)
    {
        if (errCode == ErrorCode.SUCCESS)
        {
            SendNotification(MailNotes.READ_MAIL_COMPLETE);
        }
        else
        {
            JZLog.LogError("Read mail error.");
        }
    }

    private void _OnMailContentsUpdates()
    {
        // A showingMailId of 0 means no row asked for its body, so a content update alone opens
        // nothing.
        if (MailManager.instance.showingMailId != 0)
        {
            SendNotification(MailNotes.SHOW_MAIL_DETAILS_PANEL);
        }
    }
    #endregion

    #region Send Protocol Messages
    /// <summary>
    /// All given mail ids go in one READ_MAIL request.
    /// </summary>
    public void ReadMail(long[] mails)
    {
        NetProtocol.Read_mailUp mailUp = new NetProtocol.Read_mailUp();
        mailUp.mails = mails;
        ProtocolManager.Send((int)NetProtocol.PackageType.READ_MAIL, mailUp);
    }
    #endregion

    #region Remove listeners

    public override void OnRemove()
    {
        ProtocolManager.RemoveListener<PtAction>((int)NetProtocol.PackageType.READ_MAIL, _OnReadMailComplete);
        EventManager.RemoveListener<System.Action>(MailManager.instance, MailManager.UPDATE_MAILS, _OnMailUpdates);
        EventManager.RemoveListener<System.Action>(MailManager.instance, MailManager.UPDATE_MAIL_CONTENTS, _OnMailContentsUpdates);
    }

    #endregion
}
