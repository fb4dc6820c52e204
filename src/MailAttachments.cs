/*
 * Lays out a mail's attachments in two grids: auto-used system items in a single column, all other
 * goods in a single row beneath them. UpdateContent must run in its set order. The split fills
 * both lists first. The goods grid then reads the non-goods count to place itself. Finally the
 * background is stretched to fit the column's rows.
 */
using UnityEngine;
using System.Collections.Generic;

public class MailAttachments : MonoBehaviour
{
    public const int NON_GOODS_ATTACHMENTS_COLUMNS = 1;
    public const int GOODS_ATTACHMENTS_ROWS = 1;

    public UISprite spriteAttachmentsBg;
    public PhalanxBox phalanxBoxNonGoodsAttachments;
    public PhalanxBox phalanxBoxGoodsAttachments;

    public int spaceBetweenAttachments;

    /// <summary>
    /// Both lists are refilled on every UpdateContent and are read by the layout steps that follow
    /// the split.
    /// </summary>
    private List<NetProtocol.Mail_attach_items> _nonGoodsAttachments = new List<NetProtocol.Mail_attach_items>();
    private List<NetProtocol.Mail_attach_items> _goodsAttachments = new List<NetProtocol.Mail_attach_items>();

    public void UpdateContent(NetProtocol.Mail_attach_items[] attachments)
    {
        _SplitAttachments(attachments);

        _UpdateNonGoodsAttachments();
        _UpdateGoodsAttachments();
        _UpdateBackground();
    }

    /// <summary>
    /// Attachments whose template is not found go into neither list, so they are never shown.
    /// </summary>
    private void _SplitAttachments(NetProtocol.Mail_attach_items[] attachments)
    {
        _nonGoodsAttachments.Clear();
        _goodsAttachments.Clear();

        foreach (NetProtocol.Mail_attach_items atta in attachments)
        {
            GoodsEntity goodsItem = ItemManager.instance.GetGoodsEntity(atta.tplId);

            if (goodsItem != null)
            {
                if (goodsItem.type == ItemType.I_AUTO_USED_SYSTEM)
                {
                    _nonGoodsAttachments.Add(atta);
                }
                else
                {
                    _goodsAttachments.Add(atta);
                }
            }
        }
    }
        
    private void _UpdateNonGoodsAttachments()
    {
        if (_nonGoodsAttachments.Count > 0)
        {
            phalanxBoxNonGoodsAttachments.gameObject.SetActive(true);

            // With one column, the row count equals the item count: three system items give
            // Reset(3, 1, 3).
            phalanxBoxNonGoodsAttachments.Reset(_nonGoodsAttachments.Count / NON_GOODS_ATTACHMENTS_COLUMNS, NON_GOODS_ATTACHMENTS_COLUMNS, _nonGoodsAttachments.Count);

            for(int i = 0; i < _nonGoodsAttachments.Count;++i)
            {
                // The "X" prefix shows system items as a multiplier, such as "X100".
                phalanxBoxNonGoodsAttachments.items[i].GetComponent<MailAttachmentItem>().UpdateContent(_nonGoodsAttachments[i], "X");
            }
        }
        else
        {
            phalanxBoxNonGoodsAttachments.gameObject.SetActive(false);
        }
    }

    private void _UpdateGoodsAttachments()
    {
        if (_goodsAttachments.Count > 0)
        {
            phalanxBoxGoodsAttachments.gameObject.SetActive(true);

            // With one row, the column count equals the item count: four goods give Reset(1, 4,
            // 4).
            phalanxBoxGoodsAttachments.Reset( GOODS_ATTACHMENTS_ROWS, (int)Mathf.Ceil(_goodsAttachments.Count / GOODS_ATTACHMENTS_ROWS), _goodsAttachments.Count);

            for(int i = 0; i < _goodsAttachments.Count; ++i)
            {
                phalanxBoxGoodsAttachments.items[i].GetComponent<MailAttachmentItem>().UpdateContent(_goodsAttachments[i]);
            }

            // With system items present, the goods row is placed below the column's rows. For
            // example, 2 rows, spacing.y of -50, a column y of 0 and a gap of 10 give 2*(-50)+0+10
            // = -90. With no system items it sits 10 units below where the column would be.
            float yPosition = _nonGoodsAttachments.Count > 0 ? ((_nonGoodsAttachments.Count / NON_GOODS_ATTACHMENTS_COLUMNS) * phalanxBoxNonGoodsAttachments.m_Spacing.y + phalanxBoxNonGoodsAttachments.transform.localPosition.y + spaceBetweenAttachments ) : (phalanxBoxNonGoodsAttachments.transform.localPosition.y - 10);
            phalanxBoxGoodsAttachments.transform.localPosition = new Vector3(phalanxBoxGoodsAttachments.transform.localPosition.x,
                                                                     yPosition,
                                                                     phalanxBoxGoodsAttachments.transform.localPosition.z );
        }
        else
        {
            phalanxBoxGoodsAttachments.gameObject.SetActive(false);
        }
    }

    private void _UpdateBackground()
    {
        // This is one spacing step for each row beyond the first. Three rows with spacing.y of ±50
        // add 100, one row adds 0. The height is added to the sprite's current height.
        int nonGoodsExtraHeight = (int)(((_nonGoodsAttachments.Count / NON_GOODS_ATTACHMENTS_COLUMNS) - 1) * System.Math.Abs(phalanxBoxNonGoodsAttachments.m_Spacing.y));

        spriteAttachmentsBg.height = spriteAttachmentsBg.height + nonGoodsExtraHeight;
    }
}
