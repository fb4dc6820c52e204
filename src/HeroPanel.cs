/*
 * Main hero list screen with two grids: heroes the player can summon or already owns on top, and
 * heroes not yet owned below a separator line. Four tab buttons set a position filter, rebuild
 * both grids through the hero proxy, outline the chosen tab and scroll back to the top.
 * UpdateContent must run its steps in order, because the owned grid places the separator and the
 * unowned grid is then placed under it. _Init pushes a town UI state and _Dispose pops the same
 * one, so the two calls stay paired.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using System.Collections.Generic;

public class HeroPanel : Panel
{
    public PhalanxTeam getPhalanx;
    public PhalanxTeam getUnPhalanx;
    public UIButton btnClose;
    public UIButton btnWebClose;
	public UIScrollView uiScrollView;

    /// <summary>
    /// '全部'按钮.
    /// </summary>
    public UIButton btnAll;
    
    /// <summary>
    /// '前卫'按钮.
    /// </summary>
    public UIButton btnFront;
    
    /// <summary>
    /// '中卫'按钮.
    /// </summary>
    public UIButton btnMiddle;
    
    /// <summary>
    /// '后卫'按钮.
    /// </summary>
    public UIButton btnBack;
	
	/// <summary>
	/// '全部'按钮显示gameobject
	/// </summary>
	public UISprite imgAll;
	
	/// <summary>
	/// '前卫'按钮显示gameobject
	/// </summary>
	public UISprite imgFront;
	
	/// <summary>
	/// '中卫'按钮显示gameobject
	/// </summary>
	public UISprite imgMiddle;
	
	/// <summary>
	/// '后卫'按钮显示gameobject
	/// </summary>
	public UISprite imgBack;
	
	/// <summary>
	/// 分割线图片
	/// </summary>
	public UISprite imgSeparate;
	
	/// <summary>
	/// 图片理想偏移量
	/// </summary>
	public int offset;
	
	/// <summary>
	/// 选择高亮颜色
	/// </summary>
	public Color hoverColor;

	/// <summary>
	/// 选中边框资源名
	/// </summary>
	public string outlineSprite;
	
	/// <summary>
	/// 高亮边框宽度偏移量
	/// </summary>
	public int outlineOffsetWidth;
    
    /// <summary>
    /// 分割线游戏对象.
	/// </summary>
	public GameObject objSeparate;
    
	/// <summary>
	/// Holds the four tab sprites and draws the outline on whichever one is selected.
	/// </summary>
	MutualDepthController _layerManager;
	
	/// <summary>
    /// 高级界面过滤类型'.
	/// </summary>
    HeroProxy.FilterType _filterType;


    /// <summary>
    /// Gets the proxy.
    /// </summary>
    public HeroProxy proxy
    {
        get
        {
            return (Facade.Instance.RetrieveProxy(HeroProxy.NAME)) as HeroProxy;
        }
    }

    protected override void _Init()
    {
        _InitLayerManager();
        
        Pool.GetComponent<UIEventListener>(btnClose).onClick += OnClickBtnClose;
        Pool.GetComponent<UIEventListener>(btnAll).onClick += OnClickBtnAll;
        Pool.GetComponent<UIEventListener>(btnFront).onClick += onClickBtnFront;
        Pool.GetComponent<UIEventListener>(btnMiddle).onClick += onClickBtnMiddle;
        Pool.GetComponent<UIEventListener>(btnBack).onClick += onClickBtnBack;

		// Outlines the "All" tab on open to match the default view.
		_layerManager.Outline(imgAll, offset, true);
        // Matched by the POP_TOWNUI_STATE notification in _Dispose.
        Facade.Instance.SendNotification("PUSH_TOWNUI_STATE", TownBaseUI.State.Bar_Menu_DisableTask);
        Facade.Instance.SendNotification("UPDATE_HERO_CONTENT");

		//为隐藏领取界面关闭按钮
		if(btnWebClose)
		    btnWebClose.gameObject.SetActive(false);
        btnClose.gameObject.SetActive(true);
    }

    

    protected override void _Dispose()
    {
        _layerManager.Reset();

        Pool.GetComponent<UIEventListener>(btnClose).onClick -= OnClickBtnClose;
        Pool.GetComponent<UIEventListener>(btnAll).onClick -= OnClickBtnAll;
        Pool.GetComponent<UIEventListener>(btnFront).onClick -= onClickBtnFront;
        Pool.GetComponent<UIEventListener>(btnMiddle).onClick -= onClickBtnMiddle;
        Pool.GetComponent<UIEventListener>(btnBack).onClick -= onClickBtnBack;
        Facade.Instance.SendNotification("POP_TOWNUI_STATE", TownBaseUI.State.Bar_Menu_DisableTask);
    }
	
	/// <summary>
	/// Inits the layer manager.
	/// </summary>
	private void _InitLayerManager()
	{
	    // A fresh controller on each init; _Dispose resets it.
	    _layerManager = new MutualDepthController();
		_layerManager.Add (imgAll, outlineSprite, outlineOffsetWidth);
	    _layerManager.Add (imgFront, outlineSprite, outlineOffsetWidth);
	    _layerManager.Add (imgMiddle, outlineSprite, outlineOffsetWidth);
		_layerManager.Add (imgBack, outlineSprite, outlineOffsetWidth);
	}

    #region 事件

    public void OnClickBtnClose()
    { OnClickBtnClose(base.gameObject); }

    private void OnClickBtnClose(GameObject go)
    {
        Facade.Instance.SendNotification("HIDE_HERO_PANEL");
        Audio.PlayClickClose();
    }

    private void OnClickBtnAll(GameObject go)
    {
        _filterType = HeroProxy.FilterType.All;
        // The filter is set before the grids are rebuilt, and the scroll reset runs after, so the
        // view starts at the top of the new content.
        UpdateContent();
		_layerManager.Outline(imgAll, offset, true);
		uiScrollView.ResetPosition();
        Audio.PlayClickOk();
    }
    
    private void onClickBtnFront(GameObject go)
    {
        _filterType = HeroProxy.FilterType.Front;
        UpdateContent();
		_layerManager.Outline(imgFront, offset, true);
		uiScrollView.ResetPosition();
        Audio.PlayClickOk();
    }
    
    private void onClickBtnMiddle(GameObject go)
    {
        _filterType = HeroProxy.FilterType.Middle;
        UpdateContent();
		_layerManager.Outline(imgMiddle, offset, true);
		uiScrollView.ResetPosition();
        Audio.PlayClickOk();
    }
    
    private void onClickBtnBack(GameObject go)
    {
        _filterType = HeroProxy.FilterType.Back;
        UpdateContent();
		_layerManager.Outline(imgBack, offset, true);
		uiScrollView.ResetPosition();
        Audio.PlayClickOk();
    }
    #endregion

    #region public

    /// <summary>
    /// 页面数据更新。
    /// </summary>
    public void UpdateContent()
    {
        // Order matters: _ShowOwnHeroes moves the separator, _SetSeparate places the unowned grid
        // from that new position, then _ShowNotOwnHeroes fills it.
        _ShowOwnHeroes();
        _SetSeparate();
        _ShowNotOwnHeroes();
		// Hides the vertical scrollbar after each rebuild.
		uiScrollView.verticalScrollBar.alpha= 0;
    }
    #endregion

    #region SERVICE.

    /// <summary>
    /// 显示已拥有武将数据
    /// </summary>
    private void _ShowOwnHeroes()
    {
        List<HeroData> lstCallHeroes = proxy.GetFilterCanCallHeroes(_filterType);
        List<HeroData> lstOwnHeroes = proxy.GetFilterHeroes(_filterType);
        // Rows are the total divided by 2, rounded up, for a two-column grid, e.g. 5 heroes give 3
        // rows.
        var line = (lstOwnHeroes.Count + lstCallHeroes.Count) % 2 == 0
            ? (lstOwnHeroes.Count + lstCallHeroes.Count) / 2
            : (lstOwnHeroes.Count + lstCallHeroes.Count) / 2 + 1 ;
        getPhalanx.Reset(line, 2, lstOwnHeroes.Count + lstCallHeroes.Count);

        if (lstCallHeroes.Count > 0)
        {
            for (int i = 0; i < lstCallHeroes.Count; i++)
            {
                // Summonable heroes fill the first cells; owned heroes follow from index
                // lstCallHeroes.Count.
                getPhalanx.items[i].GetComponent<GetHeroItem>().UpdateItem(lstCallHeroes[i]);
            }
        }

        if (lstOwnHeroes.Count > 0)
        {
            int count = 0;
            for (int j = lstCallHeroes.Count; j < lstOwnHeroes.Count + lstCallHeroes.Count; j++)
            {
                getPhalanx.items[j].GetComponent<GetHeroItem>().UpdateItem(lstOwnHeroes[count]);
                count++;
            }
        }
		
		//改變分割線位置
		objSeparate.transform.localPosition = new Vector3(
			0, 
			getPhalanx.transform.localPosition.y - line * getPhalanx.spacing.y + 40, 
			0);
    }

    /// <summary>
    /// 显示未拥有武将数据
    /// </summary>
    private void _ShowNotOwnHeroes()
    {
        List<HeroData> lstNotOwnHeroes = proxy.GetFilterNotOwnHeroes(_filterType);
        // Same round-up as the owned grid, e.g. 7 heroes give 4 rows.
        var line = lstNotOwnHeroes.Count % 2 == 0
            ? lstNotOwnHeroes.Count / 2
            : lstNotOwnHeroes.Count / 2 + 1;

        getUnPhalanx.Reset(line, 2, lstNotOwnHeroes.Count);

        for (int i = 0; i < lstNotOwnHeroes.Count; i++)
        {
            getUnPhalanx.items[i].GetComponent<UnHeroItem>().UpdateItem(lstNotOwnHeroes[i]);
        }
    }
	
	/// <summary>
    /// Sets the separate.
    /// </summary>
    private void _SetSeparate()
    {
        // Places the unowned grid half the separator height and half a row spacing below it, e.g.
        // separator at -410 with height 20 and spacing 150 gives -410 - 10 - 75 = -495.
        getUnPhalanx.transform.localPosition = new Vector3(
            getUnPhalanx.transform.localPosition.x, 
            objSeparate.transform.localPosition.y - imgSeparate.height/2 - getUnPhalanx.spacing.y/2, 
            0f);
    }

    #endregion
}
