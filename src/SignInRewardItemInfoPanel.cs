/*
 * Info popup for one sign-in day. Given a 1-based day, it reads that template from the proxy,
 * looks up its goods entity and shows the day number, description, name and icon. Clicking the
 * mask sends the hide notification.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using NetProtocol;

public class SignInRewardItemInfoPanel : Panel
{
    public UILabel txtTimeCount;
    public UILabel txtDesdescribe;
    public UILabel txtItemName;
    public UISprite pngItem;
    public UISprite pngItemGrade;
    public UISprite imgPart;

    public SignInProxy proxy
    {
        get
        {
            return Facade.Instance.RetrieveProxy(SignInProxy.NAME) as SignInProxy;
        }
    }

    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(Mask).onClick += _OnClickMask;
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(Mask).onClick -= _OnClickMask;
    }
    private void _OnClickMask(GameObject go)
    {
        Facade.Instance.SendNotification(SignInNotes.HIDE_SIGNIN_ITEM_INFO);
    }

    /// <summary>
    /// day is 1-based and is the template id sent by the calendar cell, so day 1 reads list entry
    /// 0.
    /// </summary>
    public void UpdateSignInRewardItemInfoPanel(int day)
    {
        txtTimeCount.text = day.ToString();
        txtDesdescribe.text = ItemManager.instance.GetGoodsEntity(proxy.dailySignData.daily_sign_tpl_list[day - 1].good_id).desc1;
        txtItemName.text = ItemManager.instance.GetGoodsEntity(proxy.dailySignData.daily_sign_tpl_list[day - 1].good_id).goods_name;
        // Chip items use UIUtil.SetChipSprite and show the part overlay. Other items hide the
        // overlay, set the icon directly and tint the grade frame by quality.
        if (!string.IsNullOrEmpty(ItemManager.instance.GetGoodsEntity(proxy.dailySignData.daily_sign_tpl_list[day - 1].good_id).part))
        {
            UIUtil.SetChipSprite(pngItem, pngItemGrade, ItemManager.instance.GetGoodsEntity(proxy.dailySignData.daily_sign_tpl_list[day - 1].good_id).icon, ItemManager.instance.GetGoodsEntity(proxy.dailySignData.daily_sign_tpl_list[day - 1].good_id).quality);
            imgPart.gameObject.SetActive(true);
            imgPart.spriteName = ItemManager.instance.GetGoodsEntity(proxy.dailySignData.daily_sign_tpl_list[day - 1].good_id).part;
        }
        else
        {
            imgPart.gameObject.SetActive(false);
            pngItem.spriteName = ItemManager.instance.GetGoodsEntity(proxy.dailySignData.daily_sign_tpl_list[day - 1].good_id).icon;
            pngItemGrade.color = ItemManager.instance.GetEquipColor(ItemManager.instance.GetGoodsEntity(proxy.dailySignData.daily_sign_tpl_list[day - 1].good_id).quality);
        }
    }
}
