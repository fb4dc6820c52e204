/*
 * Shows which equipment a goods item can be forged into. Assigning goodsEntity refreshes the panel
 * at once, filling the first section of combineContent with those ids as type 1 entries. The close
 * button handler is added in _Init and removed in _Dispose, and a click plays the return sound and
 * closes the panel.
 */
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using JZWLEngine.Managers;

public class GoodsDetailsDescriptionPanel : Panel
{
    public UIButton closeBtn;
    public Phalanx combineContent;
    public UIScrollView scrollView;

    private GoodsEntity _goodsEntity;
    public GoodsEntity goodsEntity { get { return _goodsEntity; } set { _goodsEntity = value; _UpdateContent(); } }

    protected override void _Init()
    {
        base._Init();

        _AddButtonsEvents();
    }

    protected override void _Dispose()
    {
        base._Dispose();

        _RemoveButtonsEvents();
    }

    private void _UpdateContent()
    {
        scrollView.ResetPosition();
        List<int> Forged = ItemManager.instance.GetCanForingEquipIds(goodsEntity.id);
        int length2 = Forged.Count;
        combineContent.items[0].GetComponent<GoodsDetailsDescriptionItem>().nameLabel.text = OTManager.Get("goods_can_forge");
        int Row0 = length2;
        // The section background grows 85 units per entry on top of a 40-unit base: 3 entries give
        // 295.
        combineContent.items[0].GetComponent<GoodsDetailsDescriptionItem>().iconSprite.height = 40 + 85 * Row0;
        combineContent.items[0].GetComponent<GoodsDetailsDescriptionItem>().UpdateContent(Forged, 1);
        combineContent.items[0].SetActive(true);
    }

    private void _OnClickCloseBtn(GameObject go)
    {
        Audio.PlayClickReturn();
        ToClosePanel();
    }

    private void _AddButtonsEvents()
    {
        UIEventListener eventListener = Pool.GetComponent<UIEventListener>(closeBtn);
        eventListener.onClick += _OnClickCloseBtn;
    }

    private void _RemoveButtonsEvents()
    {
        UIEventListener eventListener = Pool.GetComponent<UIEventListener>(closeBtn);
        eventListener.onClick -= _OnClickCloseBtn;
    }
}
