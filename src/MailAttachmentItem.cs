/*
 * Draws one mail attachment slot from its item template: icon, quality-coloured frame, optional
 * part marker and a count label. MailAttachments calls it for each slot after looking up the same
 * template.
 */
using UnityEngine;

public class MailAttachmentItem : MonoBehaviour 
{
    // 附件显示
    public UISprite foreGroundSprite;
    public UISprite attachmentIconSprite;
    public UILabel numLabel;
    public UISprite spritePart;
    
    public void UpdateContent(NetProtocol.Mail_attach_items attachment, string preNumStr = "")
    {
        // MailAttachments only passes attachments whose template lookup returned an entity, so the
        // members read below exist on that path.
        GoodsEntity goodsentity =   ItemManager.instance.GetGoodsEntity(attachment.tplId);
        //主角附件需要特殊处理
         if(!string.IsNullOrEmpty(goodsentity.part))
        {
            UIUtil.SetChipSprite(attachmentIconSprite, foreGroundSprite, goodsentity.icon, goodsentity.quality);

        }
        else{
            attachmentIconSprite.type = UISprite.Type.Sliced;
            foreGroundSprite.spriteName = "BG01";
            attachmentIconSprite.spriteName = goodsentity.icon;
            foreGroundSprite.color = ItemManager.instance.GetEquipColor(goodsentity.quality);
        }

        if(spritePart != null)
        {
            spritePart.spriteName = goodsentity.part;
        }
        // The prefix is placed straight before the count, so "X" and 50 give "X50"; with the
        // default empty prefix it shows "50".
        numLabel.text = preNumStr + attachment.count;
    }
}
