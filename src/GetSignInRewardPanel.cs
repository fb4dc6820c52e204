/*
 * Reward popup shown after a daily sign-in. It reads the sign-in proxy and looks up the reward
 * goods. It then lays out one or two DownRewardItem slots in the PhalanxBox, depending on how many
 * claims were made today and on the player's VIP level. Clicking the mask sends the hide
 * notification, which SignMediator turns into closing this panel.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using NetProtocol;
using JZWLEngine.Managers;

public class GetSignInRewardPanel : Panel
{

    /// <summary>
    /// Looked up from the facade on every access, so it always reads the proxy registered at that
    /// moment.
    /// </summary>
    public SignInProxy proxy
    {
        get
        {
            return Facade.Instance.RetrieveProxy(SignInProxy.NAME) as SignInProxy;
        }
    }
    public Vector2 m_vec2InitPosition;
    public Vector2 m_vec2Spacing;
    public UILabel m_labReminder;
    public PhalanxBox m_phalanxBox;
    protected override void _Init()
    {
        // Added in _Init and removed in _Dispose; keep the two paired.
        Pool.GetComponent<UIEventListener>(Mask).onClick += _OnClickMask;
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(Mask).onClick -= _OnClickMask;
    }
    private void _OnClickMask(GameObject go)
    {
        Facade.Instance.SendNotification(SignInNotes.HIDE_GET_SIGNIN_REWARD_PANEL);
    }


    public void UpdateGetSignInRewardPanel()
    {
 
        // get_times serves as the template index: directly when no claim is counted today, minus
        // one after one claim. For example, get_times 3 reads entry 3 or entry 2.
        int count = proxy.dailySignData.get_times;
        // The reminder starts hidden and is turned on only by the single-slot branch below.
        m_labReminder.enabled = false;
        if (proxy.dailySignData.today_get_reward_count == 0)
        {
            GoodsEntity goodsEntity = ItemManager.instance.GetGoodsEntity(proxy.daily_sign_reward_tplDown.good_id);
            string icon = goodsEntity.icon;
            string goods_name = goodsEntity.goods_name;
            // Both tests are needed, because a least_vip of 0 would otherwise let every player
            // pass the VIP check.
            if (PlayerManager.me.playerVipLevel >= proxy.dailySignData.daily_sign_tpl_list[count].least_vip && proxy.dailySignData.daily_sign_tpl_list[count].least_vip != 0)
            {
                m_phalanxBox.Reset(2, 1, 2);
                // The two-slot layout sits 60 units higher on y than the single-slot layout.
                Vector2 newPosition = new Vector2(m_vec2InitPosition.x, m_vec2InitPosition.y + 60);
                m_phalanxBox.ResetPosition(newPosition, m_vec2Spacing);
                // Each of the two slots shows half the reward count, so count 10 gives "x5" in
                // both; only the second slot carries the VIP double text.
                string good_count = goods_name + "x" + (proxy.daily_sign_reward_tplDown.count / 2).ToString();
                string vipGoodCount = OTManager.Get(LangTypeId.signin_vip_double_reward, proxy.dailySignData.daily_sign_tpl_list[count].least_vip.ToString());
                m_phalanxBox.items[0].GetComponentInChildren<DownRewardItem>().SetItem(icon, good_count, string.Empty, goodsEntity.quality, goodsEntity.part);
                m_phalanxBox.items[1].GetComponentInChildren<DownRewardItem>().SetItem(icon, good_count, vipGoodCount, goodsEntity.quality, goodsEntity.part);
            }
            else
            {
                string good_count = (proxy.daily_sign_reward_tplDown.count).ToString();
                string singleGoodCount = goods_name + "x" + good_count;

                m_phalanxBox.Reset(1, 1, 1);
                m_phalanxBox.ResetPosition(m_vec2InitPosition, m_vec2Spacing);
                m_phalanxBox.items[0].GetComponentInChildren<DownRewardItem>().SetItem(icon,singleGoodCount,string.Empty,goodsEntity.quality, goodsEntity.part);
                // The reminder appears only when this day has a VIP requirement, and its text is
                // built from that level.
                m_labReminder.enabled = proxy.dailySignData.daily_sign_tpl_list[count].least_vip > 0;

                m_labReminder.text = OTManager.Get(LangTypeId.signin_can_vip_double_reward, proxy.dailySignData.daily_sign_tpl_list[count].least_vip.ToString());

            }
        }
        else if (proxy.dailySignData.today_get_reward_count == 1)
        {
            GoodsEntity  goodsEntity = ItemManager.instance.GetGoodsEntity(proxy.daily_sign_reward_tplDown.good_id);
            string icon = goodsEntity.icon;
            string goods_name = goodsEntity.goods_name;
            string good_count = goods_name + "x" + (proxy.daily_sign_reward_tplDown.count).ToString();
            m_phalanxBox.Reset(1, 1, 1);
            m_phalanxBox.ResetPosition(m_vec2InitPosition, m_vec2Spacing);
            // After one claim, the template is read at count - 1, and the single slot shows the
            // full count with the VIP double text.
            m_phalanxBox.items[0].GetComponentInChildren<DownRewardItem>().SetItem(icon, good_count, OTManager.Get(LangTypeId.signin_vip_double_reward, proxy.dailySignData.daily_sign_tpl_list[count - 1].least_vip.ToString()), goodsEntity.quality, goodsEntity.part);
        }

    }


}
