/*
 * One row of the mail list. It shows the title, sender, send date and an icon taken from the first
 * displayable attachment, or a letter icon. Clicking opens the detail panel at once if the body is
 * already cached in MailManager. Otherwise it records the mail id as the one to show and requests
 * the body from the server. MailProxy reacts to the content update by asking for the details panel
 * whenever that id is non-zero.
 */
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using JZWLEngine.Managers;
public class MailItem : MonoBehaviour 
{
    public UILabel labelTitle;
    public UILabel labelSender;
    public UILabel labelDate;
    public UISprite spriteIcon;
    public UISprite spriteBorder;
    public UISprite spritePart;

    private NetProtocol.Update_mailsDown _mail;


    void Awake()
    {
        // The whole row is the click target. The handler is removed again in OnDestroy.
        Pool.GetComponent<UIEventListener>(this.gameObject).onClick += _OnClickBtnRead;
    }

    private void _OnClickBtnRead(GameObject go)
    {
        Audio.PlayClickOk();

        if (MailManager.instance.mailContents.Exists(m => m.mail_id == _mail.mail_id))
        {
            //直接显示本内容
            GameObject detailsPanel = Pool.Get("GUI_MailDetails", Scene.Instance.uiLayer2D);
            detailsPanel.GetComponent<MailDetails>().UpdateContent(_mail);
        }
        else
        { 
            //发送请求邮件内容协议
            MailManager.instance.showingMailId = _mail.mail_id;
            ProtocolManager.instance.SendMessage((int)NetProtocol.PackageType.GET_MAIL_CONTENT,
                                   new NetProtocol.Update_mail_content_up()
                                   {mail_id = _mail.mail_id});
            
        }
    }

    /// <summary>
    /// A null mail returns early and leaves the row showing whatever it held before.
    /// </summary>
    public void UpdateMailItem(NetProtocol.Update_mailsDown mail)
    {
        if (mail == null)
        {
            return;
        }

        _mail = mail;

        _UpdateMailBody();
        _UpdateDate();
        _UpdateIcon();
    }

    private void _UpdateMailBody()
    {
        labelTitle.text = _mail.title;
        labelSender.text = _mail.sender;

        
    }

    private void _UpdateDate()
    {
        System.DateTime time_epoch = new System.DateTime(1970, 1, 1);
        // The stamp is read as seconds since the Unix epoch and converted at 10,000,000 ticks per
        // second. A stamp of 86400 gives 1970-01-02, shown as "1970/1/2" without zero padding.
        System.DateTime senderTime = new System.DateTime(_mail.stamp * 10000000L + time_epoch.Ticks, System.DateTimeKind.Utc);
        labelDate.text = string.Format("{0}" +
                                        "{1}"+"/"+
                                        "{2}"+"/"+
                                        "{3}", string.Empty,
                                        senderTime.Year, senderTime.Month, senderTime.Day);
    }

    private void _UpdateIcon()
    {
        GoodsEntity goodsItem = null;
        // Only the first attachment that is a known, non-system item sets the icon, and the method
        // returns right after it.
        foreach (NetProtocol.Mail_attach_items attach in _mail.mail_attach_items)
        {
            goodsItem = ItemManager.instance.GetGoodsEntity(attach.tplId);
            if (goodsItem != null && goodsItem.type != ItemType.I_AUTO_USED_SYSTEM)
            {
                if(!string.IsNullOrEmpty(goodsItem.part))
                {
                    UIUtil.SetChipSprite(spriteIcon, spriteBorder, goodsItem.icon, goodsItem.quality);
                    
                }else
                {
                    spriteIcon.type = UISprite.Type.Sliced;
                    spriteBorder.spriteName = "BG01";
                    spriteIcon.spriteName = goodsItem.icon;
                    spriteBorder.color = ItemManager.instance.GetEquipColor(goodsItem.quality);
                }
                spritePart.spriteName = goodsItem.part;
                return;
            }
        }
        //没有附件的情况
        spriteIcon.type = UISprite.Type.Sliced;
        if(_mail.status == MailManager.MAIL_STATUS_UNREAD)
            spriteIcon.spriteName = "mailbox_maillist_letter_icon";
        else
            spriteIcon.spriteName = "mailbox_maillist_letter_open_icon";
        spriteBorder.spriteName = "BG02";
        spritePart.spriteName = "";
    }

    void OnDestroy()
    {
        Pool.GetComponent<UIEventListener>(this.gameObject).onClick -= _OnClickBtnRead;
    }
}
