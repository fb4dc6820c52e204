/*
 * Tips panel for one backpack goods id. Setting goodsId loads the static GoodsEntity, resets the
 * scroll view and calls UpdateContent. UpdateContent fetches the owned ItemGoods and fills name,
 * count, icon, description, sell price and the label of a use-or-details button. Awake must run
 * first: it records the initial heights of the properties label and background and the description
 * position, and later layout is computed against them. Goods of type 7 get a list of non-zero
 * equipment stats; the properties background grows with that text and pushes the description down
 * by the same amount. _Init subscribes the close, sell and use-or-details buttons, which send
 * notifications, and restarts the slide-in tween; _Dispose unsubscribes them.
 */
using System;
using JZWLEngine.Managers;
using PureMVC.Patterns;
using UnityEngine;

public class GoodsTipsPanel : Panel
{
    /// <summary>
    /// 道具名称
    /// </summary>
    public UILabel nameLabel;

    /// <summary>
    /// 道具数量
    /// </summary>
    public UILabel numLabel;

    /// <summary>
    /// 道具背景
    /// </summary>
    public UISprite itemBgSprite;
    
    /// <summary>
    /// 道具图标
    /// </summary>
    public UISprite iconSprite;

    /// <summary>
    /// 装备标记
    /// </summary>
    public UISprite partSprite;

    /// <summary>
    /// 属性标签
    /// </summary>
    public UILabel propertiesLabel;

    /// <summary>
    /// 属性背景
    /// </summary>
    public UISprite propertiesSprite;

    /// <summary>
    /// 道具描述
    /// </summary>
    public UILabel labelDescription;

    /// <summary>
    /// 出售价格
    /// </summary>
    public UILabel priceLabel;

    /// <summary>
    /// 道具属性列表
    /// </summary>
    public UIScrollView scrollView;

    /// <summary>
    /// 属性偏移
    /// </summary>
    public int offset;

    /// <summary>
    /// Holds the TweenPosition fetched in Awake; it is replayed from the beginning on every _Init.
    /// </summary>
    public GameObject goTweenPosition;

    public UIButton btnClose;
    
    public UIButton btnSell;

    public UIButton useOrDetailsBtn;

    public UILabel useOrDetailsBtnLabel;

    public UISprite bgSprite;

    /// <summary>
    /// 属性背景初始高度
    /// </summary>
    private int _propertiesSpriteInitHeight;

    /// <summary>
    /// 属性标签初始高度
    /// </summary>
    private int _propertiesLabelInitHeight;

    /// <summary>
    /// 描述初始位置
    /// </summary>
    private Vector3 _descriptionInitPosition;

    /// <summary>
    /// _useStr and _detailsStr are localized once in Awake; UpdateContent picks one by the entity's
    /// event_id.
    /// </summary>
    private string _useStr;

    private string _detailsStr;

    /// <summary>
    /// Refreshed from ItemManager on every UpdateContent, so it reflects the current owned count.
    /// </summary>
    private ItemGoods _item;

    /// <summary>
    /// 道具数据
    /// </summary>
    public ItemGoods item
    {
        get { return _item; }
        private set { _item = value; }
    }

    /// <summary>
    /// 道具静态数据;
    /// </summary>
    private GoodsEntity _goodsEntity;

    public GoodsEntity goodsEntity
    {
        get { return _goodsEntity; }
        private set { _goodsEntity = value; }
    }

    /// <summary>
    /// 道具id
    /// </summary>
    private int _goodsId;

    public int goodsId
    {
        get { return _goodsId; }
        set
        {
            // The entity must be loaded before UpdateContent runs, because UpdateContent reads
            // goodsEntity. Assigning the same id again still reloads and redraws.
            _goodsId = value;

            // value 为 道具静态数据id;
            // 通过道具的静态数据id获取到道具的静态数据
            // goodsEntity 为道具的静态数据;
            goodsEntity = ItemManager.instance.GetGoodsEntity(_goodsId);

            scrollView.ResetPosition();
            UpdateContent();
        }
    }

    /// <summary>
    /// 动画组件;
    /// </summary>
    private TweenPosition _tweenPosition;

        
    /// <summary>
    /// The background sprite's width.
    /// </summary>
    public float width
    {
        get { return bgSprite.width; }
    }


    public string propertiesText
    {
        get { return propertiesLabel.text; }
        set
        {
            propertiesLabel.text = value;
            int labelHeight = propertiesLabel.height;

            // The background grows by as much as the label grew from its initial height. Example:
            // label initially 40 and sprite 60; if the label reads 100 after the new text, the
            // sprite becomes 60 + 100 - 40 = 120.
            propertiesSprite.height = _propertiesSpriteInitHeight + propertiesLabel.height - _propertiesLabelInitHeight;
        }
    }

    #region life cycle

    /// <summary>
    /// `new` hides the base Awake, so base.Awake is called explicitly before the baselines are
    /// taken.
    /// </summary>
    protected new void Awake()
    {
        base.Awake();

        _useStr = OTManager.Get("goods_use");
        _detailsStr = OTManager.Get("goods_detail");

        // These baselines must be read before any text is set, since propertiesText and
        // _UpdateGoodsDescription subtract them.
        _propertiesLabelInitHeight = propertiesLabel.height;
        _propertiesSpriteInitHeight = propertiesSprite.height;

        _descriptionInitPosition = labelDescription.transform.localPosition;

        _tweenPosition = goTweenPosition.GetComponent<TweenPosition>();
    }


    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(btnClose).onClick += _OnClickBtnClose;
        Pool.GetComponent<UIEventListener>(useOrDetailsBtn).onClick += _OnClickUseOrDetails;
        Pool.GetComponent<UIEventListener>(btnSell).onClick += _OnClickBtnSell;

        // Resetting before PlayForward makes every open of a pooled panel slide in from the start
        // position.
        _tweenPosition.ResetToBeginning();
        _tweenPosition.PlayForward();
        btnClose.gameObject.SetActive(false);
    }

    #endregion

    /// <summary>
    /// 刷新内容
    /// </summary>
    public void UpdateContent()
    {
        // Read fresh each time, so a refresh after a sale sees the reduced count.
        item = ItemManager.instance.GetGoods(_goodsId);

        // A missing item or zero count closes the panel and returns before any field is filled.
        if (item == null || item.num <= 0)
        {
            // 如果道具数小于零, 则 关闭界面
            // 满足该条件的情况是道具被出售了
            Facade.Instance.SendNotification("BACKPACK_HIDE_GOODS_TIPS_PANEL");
            return;
        }

        nameLabel.text = goodsEntity.goods_name;
        var itemCount = (item == null ? 0 : item.num);
        numLabel.text = OTManager.Get("have_item_count", itemCount.ToString());

        // Same icon rule as the backpack slot: chip helper for goods with a part, otherwise a
        // sliced icon on a quality-tinted "BG01".
        if (!string.IsNullOrEmpty(goodsEntity.part))
        {
            UIUtil.SetChipSprite(iconSprite, itemBgSprite, goodsEntity.icon, goodsEntity.quality);
        }
        else
        {
            iconSprite.spriteName = goodsEntity.icon;
            iconSprite.type = UISprite.Type.Sliced;
            itemBgSprite.spriteName = "BG01";
            itemBgSprite.color = ItemManager.instance.GetEquipColor(goodsEntity.quality);
        }

        partSprite.spriteName = goodsEntity.part;

        _UpdateGoodsDescription(goodsEntity);
            
        priceLabel.text = goodsEntity.sell_price.ToString();
            
        // A non-zero event_id means the button is labelled "use"; _OnClickUseOrDetails applies the
        // same test when the button is clicked.
        if (goodsEntity.event_id != 0)
        {
            useOrDetailsBtnLabel.text = _useStr;
        }
        else
        {
            useOrDetailsBtnLabel.text = _detailsStr;
        }
    }

    /// <summary>
    /// 刷新道具介绍;
    /// </summary>
    private void _UpdateGoodsDescription(GoodsEntity entity)
    {
        if (entity == null)
        {
            return;
        }

        // Only type 7 shows the properties section; it is shown before propertiesText is set so
        // the label's height reflects the new text.
        if (entity.type == 7)
        {
            _ShowPropertiesSection();
            propertiesText = ParsePropertiesString(entity.id);
            labelDescription.text = entity.desc1;
            // The description moves down by however much the properties background grew. Example:
            // initial sprite height 60, new height 120, so the description sits 60 units lower.
            labelDescription.transform.localPosition = new Vector3
                (
                _descriptionInitPosition.x,
                _descriptionInitPosition.y - (propertiesSprite.height - _propertiesSpriteInitHeight),
                 _descriptionInitPosition.z);
        }
        else
        {
            _HidePropertiesSection();
            labelDescription.text = entity.desc1;            
            // Without properties, the description takes the place of the hidden properties
            // background.
            labelDescription.transform.localPosition = propertiesSprite.transform.localPosition;
        }

    }

    /// <summary>
    /// Builds one "Name+value" line per non-zero stat of the equip template, looked up by the
    /// panel's current _goodsId.
    /// </summary>
    private string ParsePropertiesString(int goodsId)
    {
        var tpl = HeroManager.instance.GetEquipTpl(_goodsId);

        // With no template the text is empty, so the properties section shows no stats.
        if (tpl == null) return string.Empty;

        string s = string.Empty;

        if (tpl.strength != 0)
        {
            // A newline is added only after the first entry. Example: strength 5 and attack 12
            // give "<strength>+5\n<attack>+12"; zero stats add nothing.
            s += (s == string.Empty ? string.Empty : "\n") + OTManager.Get("Hero_strength") + "+" + tpl.strength;
        }
        if (tpl.intelligence != 0)
        {
            s += (s == string.Empty ? string.Empty : "\n") + OTManager.Get("Hero_intelligence") + "+" + tpl.intelligence;
        }
        if (tpl.agility != 0)
        {
            s += (s == string.Empty ? string.Empty : "\n") + OTManager.Get("Hero_agility") + "+" + tpl.agility;
        }
        if (tpl.maxhealth != 0)
        {
            s += (s == string.Empty ? string.Empty : "\n") + OTManager.Get("Hero_maxhealth") + "+" + tpl.maxhealth;
        }
        if (tpl.maxenergy != 0)
        {
            s += (s == string.Empty ? string.Empty : "\n") + OTManager.Get("maxengenergy") + "+" + tpl.maxenergy;
        }
        if (tpl.attack != 0)
        {
            s += (s == string.Empty ? string.Empty : "\n") + OTManager.Get("Hero_attack") + "+" + tpl.attack;
        }
        if (tpl.magic != 0)
        {
            s += (s == string.Empty ? string.Empty : "\n") + OTManager.Get("Hero_magic") + "+" + tpl.magic;
        }
        if (tpl.defense != 0)
        {
            s += (s == string.Empty ? string.Empty : "\n") + OTManager.Get("Hero_defense") + "+" + tpl.defense;
        }
        if (tpl.antimagic != 0)
        {
            s += (s == string.Empty ? string.Empty : "\n") + OTManager.Get("Hero_anti_magic") + "+" + tpl.antimagic;
        }
        if (tpl.phycrit != 0)
        {
            s += (s == string.Empty ? string.Empty : "\n") + OTManager.Get("Hero_phy_crit") + "+" + tpl.phycrit;
        }
        if (tpl.magiccrit != 0)
        {
            s += (s == string.Empty ? string.Empty : "\n") + OTManager.Get("Hero_magic_crit") + "+" + tpl.magiccrit;
        }
        if (tpl.hpspeed != 0)
        {
            s += (s == string.Empty ? string.Empty : "\n") + OTManager.Get("Hero_hpspeed") + "+" + tpl.hpspeed;
        }
        if (tpl.mpspeed != 0)
        {
            s += (s == string.Empty ? string.Empty : "\n") + OTManager.Get("Hero_mpspeed") + "+" + tpl.mpspeed;
        }
        if (tpl.phypen != 0)
        {
            s += (s == string.Empty ? string.Empty : "\n") + OTManager.Get("Hero_phy_pen") + "+" + tpl.phypen;
        }
        if (tpl.magicpen != 0)
        {
            s += (s == string.Empty ? string.Empty : "\n") + OTManager.Get("Hero_magic_pen") + "+" + tpl.magicpen;
        }
        if (tpl.vampire != 0)
        {
            s += (s == string.Empty ? string.Empty : "\n") + OTManager.Get("Hero_vampire") + "+" + tpl.vampire;
        }
        if (tpl.cure != 0)
        {
            // cure and energycostdec get a "%" suffix; the other stats are shown as bare numbers.
            s += (s == string.Empty ? string.Empty : "\n") + OTManager.Get("Hero_cure") + "+" + tpl.cure + "%";
        }
        if (tpl.dodge != 0)
        {
            s += (s == string.Empty ? string.Empty : "\n") + OTManager.Get("Hero_dodge") + "+" + tpl.dodge;
        }
        if (tpl.energycostdec != 0)
        {
            s += (s == string.Empty ? string.Empty : "\n") + OTManager.Get("Hero_energy_cost_dec") + "+" + tpl.energycostdec + "%";
        }

        // The last three stats use localization keys without the "Hero_" prefix.
        if (tpl.attackdistance != 0)
        {
            s += (s == string.Empty ? string.Empty : "\n") + OTManager.Get("attack_distance") + "+" + tpl.attackdistance;
        }

        if (tpl.attackspeed != 0)
        {
            s += (s == string.Empty ? string.Empty : "\n") + OTManager.Get("attack_speed") + "+" + tpl.attackspeed;
        }

        if (tpl.movespeed != 0)
        {
            s += (s == string.Empty ? string.Empty : "\n") + OTManager.Get("move_speed") + "+" + tpl.movespeed;
        }
        return s;
    }

    /// <summary>
    /// 隐藏属性页
    /// </summary>
    private void _HidePropertiesSection()
    {
        // Hides both the label and its background, so neither takes space before the description
        // is moved into their place.
        propertiesLabel.gameObject.SetActive(false);
        propertiesSprite.gameObject.SetActive(false);

    }

    /// <summary>
    /// 显示属性界面
    /// </summary>
    private void _ShowPropertiesSection()
    {
        propertiesSprite.gameObject.SetActive(true);
        propertiesLabel.gameObject.SetActive(true);
    }

    /// <summary>
    /// 点击关闭按钮
    /// </summary>
    /// <param name="go"></param>
    private void _OnClickBtnClose(GameObject go)
    {
        Audio.PlayClickClose();
        // The same notification UpdateContent sends when the goods run out.
        Facade.Instance.SendNotification("BACKPACK_HIDE_GOODS_TIPS_PANEL");
    }

    /// <summary>
    /// 出售按钮
    /// </summary>
    private void _OnClickBtnSell(GameObject go)
    {
        Audio.PlayClickOk();
        // Sends only the goods id; choosing the quantity happens after "pre_sell_goods".
        Facade.Instance.SendNotification("pre_sell_goods", _goodsId);
    }

    /// <summary>
    /// 详情按钮
    /// </summary>
    /// <param name="go"></param>
    private void _OnClickDetailsBtn(GameObject go)
    {
        Audio.PlayClickOk();
        Facade.Instance.SendNotification("BACKPACK_SHOW_GOODS_DETAILS_PANEL", _goodsId);
    }

    /// <summary>
    /// 使用按钮
    /// </summary>
    private void _OnClickUseBtn(GameObject go)
    {
        Audio.PlayClickOk();
        Facade.Instance.SendNotification("BACKPACK_SHOW_CHOSE_HERO_PANEL", _goodsId);
    }

    private void _OnClickUseOrDetails(GameObject go)
    {
        // The branch is decided at click time from the loaded entity, so it matches the label set
        // by UpdateContent.
        if (_goodsEntity.event_id != 0)
        {
            _OnClickUseBtn(go);
        }
        else
        {
            _OnClickDetailsBtn(go);
        }

    }

    protected override void _Dispose()
    {
        // Removes exactly the three handlers _Init added, so a pooled panel does not end up with
        // duplicate subscriptions.
        Pool.GetComponent<UIEventListener>(btnClose).onClick -= _OnClickBtnClose;
        Pool.GetComponent<UIEventListener>(useOrDetailsBtn).onClick -= _OnClickUseOrDetails;
        Pool.GetComponent<UIEventListener>(btnSell).onClick -= _OnClickBtnSell;
    }
}
