/*
 * Shop grid cell. Assigning ItemData redraws it from the commodity template in ShopGoodsManager
 * and the goods entity in ItemManager: name, count, icons, sold-out marker, price after any
 * discount, currency icon, and a red price when the player's balance is short. Pressing the tip
 * button shrinks the card. Clicking it either makes the parent shop's boss announce a sell-out or
 * sends the notification that opens the goods tips panel.
 */
using UnityEngine;
using JZWLEngine.Managers;
using NetProtocol;
using PureMVC.Patterns;
using UObject = UnityEngine.Object;


public class CommodityItem : MonoBehaviour {

    public UISprite bgIcon;
    public UISprite stoneIcon;
    public UILabel  commodityName;
    public UISprite commodityIcon;
    public UISprite markIcon;
    public UILabel commodityIntro;
	public UILabel price;
	public UISprite SellOf;
	public UISprite Icon;
    public UISprite currencyIcon;
	public UILabel goodsNum;
    public GameObject TipShowBtn;

	private ShopCommodityItem shopCommodity;

	/// <summary>
	/// Write-only; each assignment redraws the cell at once.
	/// </summary>
	public ShopCommodityItem ItemData { set{shopCommodity=value; _UpdateContent();} }

    private ShopPanel _parent;

    public ShopPanel parent
    {
        get { return _parent; }
        set { _parent = value; }
    }

	#region 初始化／更新内容

	void Awake () {
        Pool.GetComponent<UIEventListener>(TipShowBtn).onClick += _OnClickBtnShowTip;
        Pool.GetComponent<UIEventListener>(TipShowBtn).onPress += _OnPress;

    }

    /// <summary>
    /// Shrinks the card to 95% while pressed and restores it on release.
    /// </summary>
    private void _OnPress(GameObject go, bool state) {
        if (state) {
            transform.localScale = new Vector3(0.95f, 0.95f, 0.95f);
        } else {
            transform.localScale = Vector3.one;
        }
    }

    void Destroy(){
        Pool.GetComponent<UIEventListener>(TipShowBtn).onClick -= _OnClickBtnShowTip;
        Pool.GetComponent<UIEventListener>(TipShowBtn).onPress -= _OnPress;
	}

	#endregion

	#region 业务逻辑

	private void _UpdateContent(){
		
		ShopCommodity tempShop = ShopGoodsManager.instance.GetCommodityById(shopCommodity.commodityId);
        // A count of 1 or less hides the count label; larger counts show, for example, x3.
        if(shopCommodity.count <=1)
        {
            goodsNum.text = string.Empty;
            commodityName.text = tempShop.commodity_name;
        }
        else
        {
		    goodsNum.text = "x" + shopCommodity.count.ToString();
            commodityName.text = tempShop.commodity_name;
        }

	    // Goods with a non-empty part are drawn through UIUtil.SetChipSprite; others get a plain
	    // sliced icon on the BG01 background. Either way, the background is tinted by quality
	    // below.
	    if (!string.IsNullOrEmpty(ItemManager.instance.GetGoodsEntity(tempShop.type_id).part))
        {
            UIUtil.SetChipSprite(Icon, bgIcon, ItemManager.instance.GetGoodsEntity(tempShop.type_id).icon, ItemManager.instance.GetGoodsEntity(tempShop.type_id).quality);
	    }
	    else
	    {
            Icon.spriteName = ItemManager.instance.GetGoodsEntity(tempShop.type_id).icon;
	        Icon.type = UISprite.Type.Sliced;
	        bgIcon.spriteName = "BG01";
	    }
	    bgIcon.color = ItemManager.instance.GetEquipColor(ItemManager.instance.GetGoodsEntity(tempShop.type_id).quality);
	    stoneIcon.spriteName = ItemManager.instance.GetGoodsEntity(tempShop.type_id).part;

	    if (commodityIntro != null)
	    {
            commodityIntro.text = ItemManager.instance.GetGoodsEntity(tempShop.type_id).desc1;    
	    }



		// The sold-out marker shows when the count is 0 or less.
		if (shopCommodity.count >= 1) {
			SellOf.gameObject.SetActive (false);
		} else {
			SellOf.gameObject.SetActive(true);
		}

        ShopCommodity curCommodity = ShopGoodsManager.instance.GetCommodityById(shopCommodity.commodityId);
        // len starts as the cost and becomes the discounted price for flag 1, e.g. cost 199 at
        // discount 80 gives 159.2, truncated to 159. Flags 2 and 3 only change the mark sprite and
        // leave its visibility and the price as they were.
        int len = shopCommodity.cost;
        price.text = len.ToString();
        switch (tempShop.commidity_flag) {
            case 0:
                markIcon.gameObject.SetActive(false);
                break;
            case 1:
                markIcon.spriteName = "discountA";
                markIcon.gameObject.SetActive(true);
                len = (int)(len * (tempShop.discount/100f));
                price.text = len.ToString();
                break;
            case 2:
                markIcon.spriteName = "discountB";
                break;
            case 3:
                markIcon.spriteName = "discountC";
                break;
            default:
                break;
        }

        // Picks the currency icon and compares that balance with len, the price after discount; a
        // short balance wraps the price in NGUI's [FF0000]…[-] colour tags. Other currency types
        // keep the previous icon and are never marked red.
        switch (tempShop.currency_type) {
            case 1:
                currencyIcon.spriteName = "goldicon";
                if (PlayerManager.me.playerCoin < len) {
                    price.text = "[FF0000]" + len + "[-]";
                }
                break;
            case 2:
                currencyIcon.spriteName = "Diamond_Single";
                if (PlayerManager.me.playerDiamond < len) {
                    price.text = "[FF0000]" + len + "[-]";
                }
                break;
            case 5:
                currencyIcon.spriteName = "Point";
                if (PlayerManager.me.playerPVPPoints < len) {
                    price.text = "[FF0000]" + len + "[-]";
                }
                break;
            case 3: //军团贡献
                currencyIcon.spriteName = "1081";
                if (PlayerManager.me.playerContribute < len) {
                    price.text = "[FF0000]" + len + "[-]";
                } 
                break;
            case 4: //远征积分
                currencyIcon.spriteName = "80";
                if (PlayerManager.me.playerExpeditionPoints < len) {
                    price.text = "[FF0000]" + len + "[-]";
                }
                break;
            default:
                break;
        }
	}

	#endregion

	#region 事件监听

	/// <summary>
	/// Uses parent when the item is sold out, so parent must be set before such a click.
	/// </summary>
	private void _OnClickBtnShowTip(GameObject go) {
        if (shopCommodity.count <= 0) { //份数是0
            parent.ShowBossSpeaking(ShopBossSpeakManager.SpeakType.SELL_OUT);
        }
        else {
            Facade.Instance.SendNotification(ShopNotes.SHOW_SHOP_GOODS_TIPS_PANEL, shopCommodity);
        }
	}

    #endregion

}
