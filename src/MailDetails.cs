/*
 * Detail view for one mail. UpdateContent fills the title, the cached body text, the sender and
 * the attachments, then sets the button caption. The sender and attachment blocks are moved down
 * by however much the body label grew past its height at Awake. The read button marks unread mails
 * as read through a PureMVC notification and records their attachments in MailManager. Then it
 * closes the panel, as the close button and the mask do.
 */
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using JZWLEngine.Managers;

public class MailDetails : Panel 
{
    public UILabel labelTitle;
    public UISprite spriteTitleBg;

    public UILabel labelContent;
    public UILabel labelSender;
    public UILabel labelRead;
    public MailAttachments goAttachments;

    public UIButton buttonRead;
    public UIButton buttonClose;

    private NetProtocol.Update_mailsDown _mail;
    /// <summary>
    /// This is the body label's height from the prefab at Awake and the baseline for the layout
    /// shifts below.
    /// </summary>
    private int _initContentHeight;
    
    public void UpdateContent(NetProtocol.Update_mailsDown mail)
    {
        _mail = mail;

        _UpdateTitle();
        // The body must be set before the sender and attachments, because their positions depend
        // on the label's height after the text is set.
        _UpdateMailContent();
        _UpdateSender();
        _UpdateAttachments();
        _UpdateReadBtn();
    }

    protected override void _PreStart()
    {
        base._PreStart();
    }

    protected override void _Init()
    {
        base._Init();

        Pool.GetComponent<UIEventListener>(buttonClose.gameObject).onClick += _OnClickClose;
        Pool.GetComponent<UIEventListener>(buttonRead.gameObject).onClick += _OnClickRead;
		// Clicking the dimmed mask outside the panel also closes it.
		Pool.GetComponent<UIEventListener>(Mask.gameObject).onClick += _OnClickClose;;
	}

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(buttonClose.gameObject).onClick -= _OnClickClose;
        Pool.GetComponent<UIEventListener>(buttonRead.gameObject).onClick -= _OnClickRead;
        Pool.GetComponent<UIEventListener>(Mask.gameObject).onClick -= _OnClickClose;;

        base._Dispose();
    }
    
    protected void Awake()
    {
        base.Awake();
        _initContentHeight = labelContent.height;
    }

    private void _UpdateTitle()
    {
        if (_mail != null)
        {
            labelTitle.text = _mail.title;
        }
    }

    private void _UpdateMailContent()
    {
        if(_mail != null)
        {
            // The body comes from MailManager's cache, not from the mail header. If no entry
            // matches this mail id, the label keeps its previous text.
            NetProtocol.Update_mail_content_down content = MailManager.instance.mailContents.Find(m => m.mail_id == _mail.mail_id);
            
            if (content != null)
            {
                labelContent.text = content.content;
            }
        }
    }

    private void _UpdateSender()
    {
        if (_mail != null)
        {
            labelSender.text = _mail.sender;

            // This shifts the label down by the body's growth: an initial height of 100 and a
            // current height of 160 move it 60 units lower.
            labelSender.transform.localPosition = new Vector3(labelSender.transform.localPosition.x, 
                                                              labelSender.transform.localPosition.y - (labelContent.height - _initContentHeight),
                                                              labelSender.transform.localPosition.z);
        }
    }

    private void _UpdateAttachments()
    {
        if (_mail != null)
        {
            if (_mail.mail_attach_items.Length > 0)
            {
                goAttachments.gameObject.SetActive(true);
                // This is positioned before filling, using the same body-growth offset as the
                // sender label.
                _UpdateAttachmentsPosition();
                goAttachments.UpdateContent(_mail.mail_attach_items);
            }
            else
            {
                goAttachments.gameObject.SetActive(false);
            }
        }
    }

    private void _UpdateAttachmentsPosition()
    {
        goAttachments.transform.localPosition = new Vector3(goAttachments.transform.localPosition.x, 
                                                                goAttachments.transform.localPosition.y - (labelContent.height - _initContentHeight),
                                                                goAttachments.transform.localPosition.z);
    }
    
    void _OnClickClose(GameObject go)
    {
        Audio.PlayClickClose();
        ToClosePanel();
    }

    void _OnClickRead(GameObject go)
    {
        Audio.PlayClickOk();

        // 邮件是未读邮件
        if (_mail.status == MailManager.MAIL_STATUS_UNREAD)
        {
            //读邮件并领取附件
            MailManager.lastMailAttachments = new List<KeyValuePair<int, int>>();
            foreach (NetProtocol.Mail_attach_items attach in _mail.mail_attach_items)
            {
                MailManager.lastMailAttachments.Add(new KeyValuePair<int, int>(attach.tplId, attach.count));
            }
            Facade.Instance.SendNotification(MailNotes.READ_MAIL, _mail.mail_id);
        }
        ToClosePanel();
    }

    private bool _CanRead()
    {
        // The caption switches to "pick" only for an unread mail that carries attachments. Every
        // other mail shows "confirm".
        return (_mail.status == MailManager.MAIL_STATUS_UNREAD) && (_mail.mail_attach_items.Length > 0);
    }

    private void _UpdateReadBtn()
    {
        if (_CanRead())
        {
            labelRead.text = OTManager.Get("mail_panel_button_pick");
        }
        else
        {
            labelRead.text = OTManager.Get("mail_panel_button_confirm");
        }
    }
}
