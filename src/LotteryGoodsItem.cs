/*
 * Displays one won lottery item: setting ItemData looks up its goods entry and fills the name,
 * count, icon and background. Goods with a non-empty part use UIUtil.SetChipSprite plus a stone
 * overlay; others get a sliced icon on a "BG01" frame tinted by quality. ShowDetail reveals the
 * name, and the hero-to-stone note only when ShowHeroToStone is set. StartMove enables the
 * rotation script and ShowEffect toggles the effect object.
 */
using UnityEngine;
using NetProtocol;
using JZWLEngine.Managers;


public class LotteryGoodsItem : MonoBehaviour
{
    public UISprite bgIcon;
    public UISprite stoneIcon;

    public UISprite m_LotteryGoodsIcon;
    public UILabel m_labName;
    public UILabel sum;
    public UILabel m_labHeroToStone;
    public LotteryRotation m_LotteryRotationScript;
    public UISprite m_spBg;
    public GameObject m_objLotteryEffect;
    lotteryItem m_LotteryItem;
    bool m_bShowHeroToStorn = false;
    
    public lotteryItem ItemData
    {
        set
        {
            m_LotteryItem = value;
            UpdateItem();
        }
    }

    public void StartMove()
    {
        m_LotteryRotationScript.enabled = true;
    }

    void UpdateItem()
    {
        GoodsEntity entity = ItemManager.instance.GetGoodsEntity(m_LotteryItem.goodid);
        m_labName.text = entity.goods_name;
        // Counts of 1 or less show no number: 3 shows "3", 1 shows nothing.
        sum.text = m_LotteryItem.count > 1 ? m_LotteryItem.count.ToString() : string.Empty;
        if (!string.IsNullOrEmpty(entity.part))
        {
            UIUtil.SetChipSprite(m_LotteryGoodsIcon, bgIcon, entity.icon, entity.quality);
            stoneIcon.gameObject.SetActive(true);
            stoneIcon.spriteName = entity.part;
        }
        else
        {
            m_LotteryGoodsIcon.spriteName = entity.icon;
            m_LotteryGoodsIcon.type = UISprite.Type.Sliced;
            bgIcon.spriteName = "BG01";
            bgIcon.color = ItemManager.instance.GetEquipColor(entity.quality);
            stoneIcon.gameObject.SetActive(false);
        }
        // Clears hero-to-stone text from an earlier use of this item, so SetHeroToStone must be
        // called after ItemData.
        m_labHeroToStone.text = null;
    }

    public void SetHeroToStone(string str)
    {
        m_labHeroToStone.text = str;
    }

    public bool ShowHeroToStone
    {
        get { return m_bShowHeroToStorn; }
        set { m_bShowHeroToStorn = value; }
    }

    public void ShowDetail(bool showTitle)
    {
        if (!showTitle)
        {
            // Hiding turns off both labels regardless of ShowHeroToStone.
            m_labHeroToStone.enabled = false;
            m_labName.enabled = false;
        }
        else
        {
            m_labName.enabled = true;
            // This only switches the hero-to-stone label on, so the flag decides whether it ever
            // appears.
            if (m_bShowHeroToStorn)
            {
                m_labHeroToStone.enabled = true;
            }
        }
    }

    public void ShowEffect(bool isShow)
    {
        // The effect object is optional; without it the call does nothing.
        if (m_objLotteryEffect != null) 
        {
            m_objLotteryEffect.SetActive(isShow);
        }
    }
}
