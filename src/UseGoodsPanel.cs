/*
 * Dialog to use an amount of one goods on one hero. Either GoodsId (looked up through ItemManager)
 * or Goods (passed in directly) sets the item, defaults the amount to the whole owned count and
 * shows the name and count. HeroId must be set to a numeric string before confirming.
 * OnSliderChange scales numSlider's value by the maximum, and confirm sends "use_goods" as [hero
 * id, goods id, amount] before recycling the panel.
 */
using UnityEngine;
using JZWLEngine.Managers;
using PureMVC.Patterns;

/// <summary>
/// 使用道具
/// </summary>
public class UseGoodsPanel : Panel
{
    /// <summary>
    /// 道具名称
    /// </summary>
    public UILabel goodsName;

    /// <summary>
    /// 使用个数
    /// </summary>
    public UILabel goodsNum;

    /// <summary>
    /// 使用按钮
    /// </summary>
    public UIButton btnConfirm;

    /// <summary>
    /// 关闭按钮
    /// </summary>
    public UIButton btnCancel;

    /// <summary>
    /// 使用数量选择滑块
    /// </summary>
    public UISlider slider;

    /// <summary>
    /// The slider OnSliderChange reads to set the amount.
    /// </summary>
    public UISlider numSlider;

    /// <summary>
    /// 道具图标
    /// </summary>
    public UISprite icon;

    /// <summary>
    /// 道具最大数量
    /// </summary>
    private ushort maxNum;
    /// <summary>
    /// 当前使用数量
    /// </summary>
    private ushort currentNum;
    /// <summary>
    /// 道具id
    /// </summary>
    private int goodsId;

    /// <summary>
    /// 英雄id
    /// </summary>
    private string heroId;

    /// <summary>
    /// 道具数据对象代理，用于取得当前正在操作的道具的数量等
    /// </summary>
    private ItemGoods itemGoods;

    /// <summary>
    /// When isFromt is true, _Init places the panel at isFromtPos, which defaults to z -300.
    /// </summary>
    public bool isFromt = true;
    public Vector3 isFromtPos = new Vector3(0, 0, -300);

    #region life cycle

    protected override void _Init()
    {
        if (isFromt)
        {
            base.transform.localPosition = isFromtPos;

        }
        Pool.GetComponent<UIEventListener>(btnConfirm).onClick += OnUse;
        Pool.GetComponent<UIEventListener>(btnCancel).onClick += OnClose;



    }

    protected override void _Dispose()
    {
        base._Dispose();
        Pool.GetComponent<UIEventListener>(btnConfirm).onClick -= OnUse;
        Pool.GetComponent<UIEventListener>(btnCancel).onClick -= OnClose;

    }

    /// <summary>
    /// 道具id
    /// </summary>
    public int GoodsId
    {
        set
        {
            goodsId = value;
            itemGoods = ItemManager.instance.GetGoods(goodsId);
            // The amount starts at the full owned count, so confirming without moving the slider
            // uses everything.
            currentNum = maxNum = itemGoods.num;
            goodsName.text = itemGoods.goodsEntity.goods_name + " ×";
            goodsNum.text = maxNum + string.Empty;
        }
    }

    #endregion

    public ItemGoods Goods
    {
        set
        {
            // 给 道具Id赋值
            goodsId = value.goodsId;

            itemGoods = value;
            // Same setup as GoodsId, but takes the given ItemGoods instead of looking it up.
            currentNum = maxNum = itemGoods.num;
            goodsName.text = itemGoods.goodsEntity.goods_name + " ×";
            goodsNum.text = maxNum + string.Empty;
        }
    }

    public string HeroId
    {
        set { heroId = value; }
    }

    public void OnSliderChange(GameObject go)
    {
        // Truncated toward zero: a value of 0.5 with max 7 gives 3, and a value of 1 gives 7.
        currentNum = (ushort)(numSlider.value * maxNum);
        goodsNum.text = currentNum + string.Empty;
    }


    /// <summary>
    /// 使用按钮被点击
    /// </summary>
    /// <param name="go"></param>
    public void OnUse(GameObject go)
    {
        // 发送使用道具通知
        // 前面是 伙伴Id 中间是 道具Id 是被点击选择的道具
        // 后面是 使用道具的数量
        Facade.Instance.SendNotification("use_goods", new int[] { int.Parse(heroId), goodsId, currentNum });
        // The panel recycles itself right after sending, without waiting for a response.
        OnClose(null);
    }

    public void OnClose(GameObject go)
    {
        Pool.Recycle(this.gameObject);
    }
}
