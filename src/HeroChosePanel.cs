/*
 * Hero picker used when goods are applied to heroes. UpdateContent stores the goods id, gets the
 * filtered heroes from the HeroProxy, lays them out two per row in the PhalanxBox and initializes
 * each cell with this panel, its hero and its index. usedNum and usedDict (hero id to amount) are
 * public and are cleared on every _Init. Closing sends one "use_goods" notification per key in
 * usedDict as [hero, goods id, amount], then hides the panel.
 */
using System.Linq;
using UnityEngine;
using JZWLEngine.Managers;
using PureMVC.Patterns;
using System.Collections.Generic;

public class HeroChosePanel : Panel
{
    /// <summary>
    /// 英雄列表
    /// </summary>
    public PhalanxBox heros;

    public UIButton closeBtn;

    /// <summary>
    /// 已使用数量
    /// </summary>
    private int _usedNum;

    public int usedNum
    {
        get { return _usedNum; }
        set { _usedNum = value; }
    }

    /// <summary>
    /// 已选择英雄道具使用量
    /// </summary>
    private Dictionary<int, int> _usedDict = new Dictionary<int, int>();

    public Dictionary<int, int> usedDict
    {
        get { return _usedDict; }
        set { _usedDict = value; }
    }

    /// <summary>
    /// The filter passed to GetFilterHeroes; this class never sets it, so it keeps the enum's
    /// default value.
    /// </summary>
    private HeroProxy.FilterType _filterType;

    private HeroProxy proxy
    {
        // Retrieved from the facade on every access rather than cached.
        get { return Facade.Instance.RetrieveProxy(HeroProxy.NAME) as HeroProxy; }
    }

    /// <summary>
    /// 正在使用的道具
    /// </summary>
    private int _usingItemId;

    public int usingItemId
    {
        get { return _usingItemId; }
        private set { _usingItemId = value; }
    }

    #region life cycle

    protected override void _Init()
    {
        base._Init();

        usedNum = 0;
        // A new dictionary on every open, so amounts from an earlier session are not sent again.
        usedDict = new Dictionary<int, int>();

        Pool.GetComponent<UIEventListener>(closeBtn).onClick += _OnClickClose;
    }

    protected override void _Dispose()
    {
        base._Dispose();

        Pool.GetComponent<UIEventListener>(closeBtn).onClick -= _OnClickClose;
    }

    #endregion

    public void UpdateContent(int goodsId)
    {
        var heroList = proxy.GetFilterHeroes(_filterType);

        usingItemId = goodsId;

        // 构建界面列表
        heros.Reset(Mathf.CeilToInt(heroList.Count / 2f), 2, heroList.Count);

        // 填充英雄列表数据
        for (int i = 0; i < heroList.Count; i++)
        {
            // Assumes Reset created at least heroList.Count items.
            var item = heros.items[i].GetComponent<GetHeroItemChose>();

            item.Init(this, heroList[i]);

            item.index = i;
        }

        GetComponentInChildren<UIScrollView>().ResetPosition();
    }

    /// <summary>
    /// 关闭页面
    /// </summary>
    private void _OnClickClose(GameObject go)
    {
        Audio.PlayClickClose();
        // Heroes with no entry in usedDict send nothing; usingItemId is the id from the last
        // UpdateContent.
        foreach (var hero in usedDict.Keys)
        {
            Facade.Instance.SendNotification("use_goods", new int[] { hero, usingItemId, usedDict[hero] });
        }
        Facade.Instance.SendNotification("BACKPACK_HIDE_CHOSE_HERO_PANEL");
    }
}
