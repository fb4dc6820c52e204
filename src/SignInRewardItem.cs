/*
 * One day cell of the sign-in calendar. UpdateSignInRewardItem stores the day template and draws
 * its icon, count and VIP badge. It then sets the received mask, the claimable marker or the VIP
 * tint from today's claim count and get_times. A click re-reads the proxy and either requests a
 * claim, offers the diamond shop through an alert, or opens the info panel for this day.
 */
using UnityEngine;
using NetProtocol;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using JZWLEngine.Managers;

public class SignInRewardItem : MonoBehaviour
{
    /// <summary>
    /// Background tint for today's cell when one claim is made and the day carries a VIP
    /// requirement.
    /// </summary>
    public Color oneTimeColor = new Color32(190, 174, 244, 255);
    public UILabel txtItemCount;
    public UISprite pngVipLevel;
    public GameObject goIsReceive;
    public UISprite pngReawrdItem;
    public UISprite pngItemGrade;
    public UISprite pngMask;
    public UISprite pngBg;
    public UISprite imgPart;
    public GameObject goCanReceive;
    public SignInProxy proxy
    {
        get
        {
            return Facade.Instance.RetrieveProxy(SignInProxy.NAME) as SignInProxy;
        }
    }
    /// <summary>
    /// Template id, compared against get_times to place this day before, at or after the signed
    /// days.
    /// </summary>
    private int _day;
    private Daily_sign_tpl_list _daily_sign_tpl_list;
	void Start () {
        // Added in Start and removed in OnDestroy.
        Pool.GetComponent<UIEventListener>(gameObject).onClick += _OnClickRewardItem;
	}

    void OnDestroy()
    {
        Pool.GetComponent<UIEventListener>(gameObject).onClick -= _OnClickRewardItem;
        _daily_sign_tpl_list = null;
    }

    
    public void UpdateSignInRewardItem(Daily_sign_tpl_list daily_sign_tpl_list,int allDayRewardCount)
    {
        _daily_sign_tpl_list = daily_sign_tpl_list;
        _day = daily_sign_tpl_list.id;
        // All markers are reset first, so a cell updated again does not keep markers from its
        // previous state.
        SetMask(false);
        goIsReceive.SetActive(false);
        goCanReceive.SetActive(false);

        pngBg.color = Color.white;
        // Chip items go through UIUtil.SetChipSprite with their part sprite. Other items set the
        // icon directly, tint the grade frame by quality and clear the part sprite.
        if (!string.IsNullOrEmpty(ItemManager.instance.GetGoodsEntity(daily_sign_tpl_list.good_id).part))
        {
            UIUtil.SetChipSprite(pngReawrdItem, pngItemGrade, ItemManager.instance.GetGoodsEntity(daily_sign_tpl_list.good_id).icon, ItemManager.instance.GetGoodsEntity(daily_sign_tpl_list.good_id).quality);
            imgPart.spriteName = ItemManager.instance.GetGoodsEntity(daily_sign_tpl_list.good_id).part;
        }
        else
        {
            pngReawrdItem.spriteName = ItemManager.instance.GetGoodsEntity(daily_sign_tpl_list.good_id).icon;
            pngItemGrade.color = ItemManager.instance.GetEquipColor(ItemManager.instance.GetGoodsEntity(daily_sign_tpl_list.good_id).quality);
            imgPart.spriteName =string.Empty;
        }
        
        if (proxy.dailySignData.today_get_reward_count == 0)
        {
            // With no claim today, the next day is get_times + 1. For example, get_times 4 makes
            // day 5 claimable and marks days 1 to 4 received.
            if (_day == allDayRewardCount + 1)
            {
                goCanReceive.SetActive(true);
            }
            else if (_day < allDayRewardCount + 1)
            {
                SetMask(true);
                goIsReceive.SetActive(true);
            }
        }
        else if (proxy.dailySignData.today_get_reward_count == 1)
        {
            // After one claim, today's day equals get_times. It stays unmasked with the tint if it
            // has a VIP requirement; otherwise it is marked received.
            if (_day == allDayRewardCount)
            {
                if (daily_sign_tpl_list.least_vip > 0)
                {
                    pngBg.color = oneTimeColor;
                }
                else
                {
                    SetMask(true);
                    goIsReceive.SetActive(true);
                }
            }
            else if (_day < allDayRewardCount)
            {
                SetMask(true);
                goIsReceive.SetActive(true);
            }
        }
        else if (proxy.dailySignData.today_get_reward_count == 2 && _day <= allDayRewardCount)
        {
            SetMask(true);
            goIsReceive.SetActive(true);
        }


        txtItemCount.text = "x" + daily_sign_tpl_list.num.ToString();
        if (daily_sign_tpl_list.type == 0)
        {
            pngVipLevel.gameObject.SetActive(false);
        }
        else
        {
            pngVipLevel.gameObject.SetActive(true);
            // The badge sprite name pads the level to two digits, so least_vip 3 gives "VIP03".
            pngVipLevel.spriteName = "VIP" + daily_sign_tpl_list.least_vip.ToString().PadLeft(2,'0');
        }

    }

    private void SetMask(bool isEnable)
    {
        pngMask.gameObject.SetActive(isEnable);
        if (isEnable)
        {
            txtItemCount.color = Color.gray;
        }
        else
        {
            txtItemCount.color = Color.white;
        }
    }

    private void _OnClickRewardItem(GameObject go)
    {
        Audio.PlayClickOk();
        // A claim is requested in two cases: for the next day when nothing is claimed today, or
        // for today again after one claim when the player meets a non-zero least_vip.
        if ((proxy.dailySignData.today_get_reward_count == 0 && _day - proxy.dailySignData.get_times == 1) || (proxy.dailySignData.today_get_reward_count == 1 && PlayerManager.me.playerVipLevel >= _daily_sign_tpl_list.least_vip && _daily_sign_tpl_list.least_vip > 0 && _day - proxy.dailySignData.get_times == 0))
        {
            Facade.Instance.SendNotification(SignInNotes.GET_SIGNIN_REWARD);
        }
        else if (proxy.dailySignData.today_get_reward_count == 1 && PlayerManager.me.playerVipLevel < _daily_sign_tpl_list.least_vip && _day == proxy.dailySignData.get_times && _daily_sign_tpl_list.least_vip > 0)
        {
            GameObject alert = Pool.Get("GUI_Alert", Scene.Instance.uiLayer2D);
            alert.GetComponent<Alert>().SetAlertInfo(OTManager.Get(LangTypeId.signin_vip_charge_notice, _daily_sign_tpl_list.least_vip.ToString()), _OnShowChargeDiamond, null);
        }
        else
        {
            // Any other click opens the info panel with this day's id.
            Facade.Instance.SendNotification(SignInNotes.SHOW_SIGNIN_ITEM_INFO, _day);
        }
    }

    private void _OnShowChargeDiamond()
    {
        Facade.Instance.SendNotification(ShopNotes.SHOW_DIAMONDSHOP);
    }
    
}
