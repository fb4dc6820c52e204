/*
 * Fills one reward slot from a server reward record. An experience reward shows a fixed gold icon
 * and a plain count. An extra-item reward looks up its goods entry and shows either a chip layout
 * with a part marker or the item icon on a background, followed by an "X"-prefixed count. Any
 * other type leaves the slot as it was.
 */
using UnityEngine;
using NetProtocol;

public class ExpeditionGetRewardItem : MonoBehaviour
{

    // 货币类型 (int) 
    private const int CURRENCY_TYPE = 5;
    public UISprite pngReward;
    public UILabel txtRewardCount;
    public UISprite bgIocn;
    public UISprite sotne;

    public void UpdateExpeditionGetRewardItem(GetExpeditionRewardDown getExpeditionRewardDown)
    {
        JZLog.Log("getExpeditionRewardDown.itemTplId" + getExpeditionRewardDown.itemTplId);
        JZLog.Log("getExpeditionRewardDown.type" + getExpeditionRewardDown.type);
        switch (getExpeditionRewardDown.type)
        {
            case (int)RewardTypeEnum.Exp:
                pngReward.spriteName = "goldicon";
                txtRewardCount.text = getExpeditionRewardDown.itemNum.ToString();
                break;
            case (int)RewardTypeEnum.Ext_item:
                bgIocn.gameObject.SetActive(true);
                var goodsEntity = ItemManager.instance.GetGoodsEntity(getExpeditionRewardDown.itemTplId);
                // A non-empty part selects the chip layout: the icon and quality go to
                // UIUtil.SetChipSprite, and the part name becomes the sprite of the sotne overlay.
                if (!string.IsNullOrEmpty(goodsEntity.part))
                {
                    UIUtil.SetChipSprite(pngReward, bgIocn, goodsEntity.icon, goodsEntity.quality);
                    sotne.gameObject.SetActive(true);
                    sotne.spriteName = goodsEntity.part;
                }
                else
                {
                    pngReward.spriteName = goodsEntity.icon;
                    pngReward.type = UIBasicSprite.Type.Sliced;
                    // Goods whose type equals CURRENCY_TYPE (5) get an empty background sprite
                    // name; all other goods get BG01.
                    if (goodsEntity.type != CURRENCY_TYPE)
                    {
                        bgIocn.spriteName = "BG01";
                    }
                    else
                    {
                        bgIocn.spriteName = string.Empty;
                    }
                    sotne.gameObject.SetActive(false);
                }
                txtRewardCount.text = "X" + getExpeditionRewardDown.itemNum.ToString();
                break;
        }
    
    }
}
