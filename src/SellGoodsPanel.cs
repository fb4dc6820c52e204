/*
 * Dialog to sell a chosen quantity of one goods id. Setting GoodsId loads the entity and owned
 * item, sets the maximum to the owned count and the sell count to min(1, max), then refreshes
 * every label. Add and subtract react to press events: releasing before longPressDelay steps the
 * count once, while holding starts a coroutine that steps it every frequency seconds. Each step
 * keeps the count between 1 and the maximum. Confirm sends "sell_goods" as [id, count] and then
 * blocks further sends through _isClicked until _Dispose clears it.
 */
using JZWLEngine.Managers;
using PureMVC.Patterns;
using UnityEngine;
using System.Collections;
using System;

public class SellGoodsPanel : Panel
{
    /// <summary>
    /// Step size for the add and subtract buttons, and the lowest count a step may reach.
    /// </summary>
    public const ushort unit = 1;
    /// <summary>
    /// 道具名称
    /// </summary>
    public UILabel goodsName;

    /// <summary>
    /// 出售个数
    /// </summary>
    public UILabel goodsNum;

    /// <summary>
    /// 单价
    /// </summary>
    public UILabel sellPrice;

    /// <summary>
    /// 总价
    /// </summary>
    public UILabel totalPrice;

    // 出售按钮
    public UIButton btnConfirm;

    // 关闭按钮
    public UIButton btnCancel;

    /// <summary>
    /// 物品图片
    /// </summary>
    public UISprite icon;

    public UISprite border;

    public UISprite partSprite;
    /// <summary>
    /// 当前出售数量标签
    /// </summary>
    public UILabel sellNumLabel;

    public UIButton addNumBtn;

    public UIButton subNumBtn;

    public UIButton maxNumBtn;

    /// <summary>
    /// 长按按钮的延迟
    /// </summary>
    public float longPressDelay;

    /// <summary>
    /// 长按按钮的出售数量变化频率
    /// </summary>
    public float frequency;

    /// <summary>
    /// Set while a repeat coroutine is running, so a second press cannot start a parallel one.
    /// </summary>
    private bool _isRuning;

    /// <summary>
    /// 可出售数量
    /// </summary>
    private int _maxNum;
    /// <summary>
    /// 道具id
    /// </summary>
    private int _goodsId;
    /// <summary>
    /// 单价
    /// </summary>
    private int _price;
    /// <summary>
    /// 出售数量
    /// </summary>
    private int _sellNum;

    /// <summary>
    /// 是否点击；
    /// </summary>
    private bool _isClicked;

    /// <summary>
    /// Read by the coroutine loop; releasing the button sets it false, which ends the stepping.
    /// </summary>
    private bool _isPressed;

    /// <summary>
    /// 按下按钮的单位
    /// </summary>
    private int _realUnit;

    /// <summary>
    /// 道具的属性对象
    /// </summary>
    private GoodsEntity _goodsEntity;

    /// <summary>
    /// 道具的数据对象
    /// </summary>
    private ItemGoods _itemGoods;

    /// <summary>
    /// Real time of the last press, compared on release to tell a tap from a hold.
    /// </summary>
    private float _time;

    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(btnConfirm).onClick += OnSell;
        Pool.GetComponent<UIEventListener>(btnCancel).onClick += OnClose;
        // Clicking the mask outside the dialog closes it like cancel.
        Pool.GetComponent<UIEventListener>(Mask).onClick += OnClose;

        Pool.GetComponent<UIEventListener>(addNumBtn).onPress += _OnPressAddBtn;
        Pool.GetComponent<UIEventListener>(subNumBtn).onPress += _OnPressSubBtn;
        Pool.GetComponent<UIEventListener>(maxNumBtn).onClick += _OnClickMaxBtn;
    }

    protected override void _Dispose()
    {
        base._Dispose();
        //调用对象池回收时，会同时调用某个脚本自带的Awake方法，因此禁止上锁后，如果再从对象池获取，Awake方法将无法被调用到，导致组件的事件无法绑定。
        _isClicked = false;


        Pool.GetComponent<UIEventListener>(btnConfirm).onClick -= OnSell;
        Pool.GetComponent<UIEventListener>(btnCancel).onClick -= OnClose;
        Pool.GetComponent<UIEventListener>(Mask).onClick -= OnClose;

        Pool.GetComponent<UIEventListener>(addNumBtn).onPress -= _OnPressAddBtn;
        Pool.GetComponent<UIEventListener>(subNumBtn).onPress -= _OnPressSubBtn;
        Pool.GetComponent<UIEventListener>(maxNumBtn).onClick -= _OnClickMaxBtn;
    }

    /// <summary>
    /// 道具id
    /// </summary>
    public int GoodsId
    {
        set
        {
            _goodsId = value;
            _goodsEntity = ItemManager.instance.GetGoodsEntity(_goodsId);
            _itemGoods = ItemManager.instance.GetGoods(_goodsId);

            // With no owned item the maximum is 0, so the sell count becomes 0 and OnSell shows
            // the notice instead of selling.
            _maxNum = _itemGoods != null ? _itemGoods.num : 0;
            _sellNum = Math.Min(1, _maxNum);

            // The entity is used without a null check, so the id must have a GoodsEntity.
            _price = _goodsEntity.sell_price;

            goodsName.text = _goodsEntity.goods_name;
            goodsNum.text = OTManager.Get("have_item_count", _maxNum.ToString());
            sellPrice.text = _price.ToString();
            _UpdateTotalPrice();
            _UpdateSellNumLabel();

            _UpdateItemIcon();
        }
    }

    #region private methods

    private void _UpdateItemIcon()
    {
        if (!string.IsNullOrEmpty(_goodsEntity.part))
        {
            UIUtil.SetChipSprite(icon, border, _goodsEntity.icon, _goodsEntity.quality);
        }
        else
        {
            icon.type = UISprite.Type.Sliced;
            border.spriteName = "BG01";
            icon.spriteName = _goodsEntity.icon;
            border.color = ItemManager.instance.GetEquipColor(_goodsEntity.quality);
        }
        partSprite.spriteName = _goodsEntity.part;
    }

    private void _UpdateSellNumLabel()
    {
        sellNumLabel.text = _sellNum + "/" + _maxNum;
    }

    /// <summary>
    /// 按下增加按钮
    /// </summary>
    private void _OnPressAddBtn(GameObject go, bool state)
    {
        _realUnit = unit;
        _OnPressBtn(go, state);
    }

    /// <summary>
    /// 按下减少按钮
    /// </summary>
    private void _OnPressSubBtn(GameObject go, bool state)
    {
        // unit is a ushort; negating it gives the int -1 used for a decrement.
        _realUnit = -unit;
        _OnPressBtn(go, state);
    }

    private void _OnPressBtn(GameObject go, bool state)
    {
        _isPressed = state;
        if (state)
        {
            // 记录初始时间
            _time = (float)(Time.realtimeSinceStartup);
            // A coroutine is started on every press; while one is running, a new one returns at
            // once.
            StartCoroutine(_ChangeSellNum());
        }
        else
        {
            // 如果按下和释放未经过 delay
            if (Time.realtimeSinceStartup - _time < longPressDelay)
            {
                // 单击调整 出售数量
                _DoChangeSellNum();
                _time = 0;
            }
            else
            {
                // 否则 初始化开始时间
                _time = (float)(Time.realtimeSinceStartup);
            }
        }
    }

    /// <summary>
    /// 开始调整出售数量
    /// </summary>
    private IEnumerator _ChangeSellNum()
    {
        // 如果是长按按钮
        //  1.  延迟时间
        //  2.  开始调整
        //      1.  执行改变出售数量，
        //      2.  每次执行间屡有一个 频率
        if (!_isRuning)
        {
            _isRuning = true;
            yield return new WaitForSeconds(longPressDelay);

            // On a quick tap _isPressed is already false when the delay ends, so the loop body
            // never runs and the tap is counted only once.
            while (_isPressed)
            {
                _DoChangeSellNum();
                yield return new WaitForSeconds(frequency);
            }
            _isRuning = false;
        }
    }

    private void _DoChangeSellNum()
    {
        // 如果页面上的值大于可出售数量中的最小值，且大于 0
        // 则执行 改变出售数量操作
        if (_sellNum + _realUnit >= unit && _sellNum + _realUnit <= _maxNum)
        {
            _sellNum += _realUnit;
            _UpdateSellNumLabel();
            _UpdateTotalPrice();
        }
    }

    private void _UpdateTotalPrice()
    {
        // Total is count times unit price, for example 3 × 20 shows "60".
        totalPrice.text = _sellNum * _price + string.Empty;
    }

    /// <summary>
    /// 最大数量按钮被点击
    /// </summary>
    /// <param name="go"></param>
    private void _OnClickMaxBtn(GameObject go)
    {
        Audio.PlayClickOk();
        // Jumps straight to the owned count; with nothing owned that is 0.
        if (_sellNum != _maxNum)
        {
            _sellNum = _maxNum;
            _UpdateSellNumLabel();
            totalPrice.text = _sellNum * _price + string.Empty;
        }
    }

    #endregion


    /// <summary>
    /// 出售按钮被点击
    /// </summary>
    /// <param name="go"></param>
    public void OnSell(GameObject go)
    {
        // 条件一：
        // 如果点击按钮已经发送过请求，但是没有获得响应，
        // 则返回
        if (_isClicked)
        {
            return;
        }

        if (_sellNum > 0)
        {
            Facade.Instance.SendNotification("sell_goods", new int[] { _goodsId, _sellNum });
            _isClicked = true; //上锁，发送请求后，在服务器返回应答前，客户端阻止再次发送请求
        }
        else
        {
            // A count of 0 shows a pooled "GUI_Notify" message instead of selling.
            Pool.Get("GUI_Notify", Scene.Instance.uiLayer2D,
                                null).GetComponent<Notify>().SetNotify(OTManager.Get("goods_sale_num_must_more_than"),
                                null);
        }
    }

    public void OnClose(GameObject go)
    {
        Audio.PlayClickClose();
        // Only notifies; the lock in _isClicked is cleared later by _Dispose.
        Facade.Instance.SendNotification("CLOSE_SELL_GOODS_PANEL");
    }
}
