/*
 * Shows one hero's detailed information in a panel with left and right arrows that step through
 * the hero list returned by the proxy for the panel's filter type. openHeroIndex is the cursor
 * into that list, and tplID is the hero the panel opened on. Every navigation sends the same set
 * of update notifications, so the atlas, single-hero, skill and all-hero panels stay on the same
 * hero. The panel also listens for advance and evolution effect events and forwards them to the
 * embedded item. Handlers added in _Init are removed in _Dispose, so the two must stay paired.
 */
using UnityEngine;
using JZWLEngine.Managers;

public class HeroDetailedInfoPanel : Panel
{
    public int tplID;
    public UIButton btnClose;
    /// <summary>
    /// Position of the shown hero in the filtered list; it wraps at both ends when the arrows are
    /// clicked.
    /// </summary>
    public int openHeroIndex = 0;
    public HeroDetailedInfoItem heroDetailedInfoItem;
    public GameObject goLeftPointer;
    public GameObject goRightPointer;

    public HeroProxy proxy
    {
        get
        {
            return PureMVC.Patterns.Facade.Instance.RetrieveProxy(HeroProxy.NAME) as HeroProxy;
        }
    }   

    public const byte ADVANCE = 1;
    public const byte EVOLUTION = 2;
    private HeroProxy.FilterType _filterType;
    /// <summary>
    /// Subscribes the three buttons and the two effect events; each subscription here has a
    /// matching removal in _Dispose.
    /// </summary>
    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(btnClose).onClick += _OnBtnCloseClick;
		Pool.GetComponent<UIEventListener>(goRightPointer).onClick += _OnBtnRightClick;
		Pool.GetComponent<UIEventListener> (goLeftPointer).onClick += _OnBtnLeftClick; 
		EventManager.instance.AddEventListener(EventManager.instance, "FX_ADVANCE", _ShowAdvanceFx);
		EventManager.instance.AddEventListener(EventManager.instance, "FX_EVOLUTION", _ShowEvolution);
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(btnClose).onClick -= _OnBtnCloseClick;
		Pool.GetComponent<UIEventListener>(goRightPointer).onClick -= _OnBtnRightClick; 
		Pool.GetComponent<UIEventListener> (goLeftPointer).onClick -= _OnBtnLeftClick; 
		EventManager.instance.RemoveEventListener(EventManager.instance, "FX_ADVANCE", _ShowAdvanceFx);
		EventManager.instance.RemoveEventListener(EventManager.instance, "FX_EVOLUTION", _ShowEvolution);
    }

    protected override void _Opened()
    {
        base._Opened();
        heroDetailedInfoItem.OnClickAltas();
    }

    /// <summary>
    /// args[0] must hold the hero id as a boxed int. The coroutine runs on the engine instance, so
    /// it lives on that object rather than on this panel.
    /// </summary>
    void _ShowEvolution(params object[] args)
    {
        heroDetailedInfoItem.ShowAdvanceFx((int)args[0], EVOLUTION);
        JZWLEngine.JZWLBaseEngine.instance.StartCoroutine(heroDetailedInfoItem.Show((int)args[0], EVOLUTION, false)); 
    }

    void _ShowAdvanceFx(params object[] args)
    {
        heroDetailedInfoItem.ShowAdvanceFx((int)args[0], ADVANCE);
        JZWLEngine.JZWLBaseEngine.instance.StartCoroutine(heroDetailedInfoItem.Show((int)args[0], ADVANCE, false));
    }

    public void OnBtnCloseClick()
    {
        _OnBtnCloseClick(this.gameObject);
    }

    
    /// <summary>
    /// Hides the four related hero panels before closing the item, so none of them stays open after
    /// this panel goes.
    /// </summary>
    void _OnBtnCloseClick(GameObject go)
    {
        Audio.PlayClickClose();
        PureMVC.Patterns.Facade.Instance.SendNotification(HeroNotes.HIDE_ALLHERO_DETAIL_PANEL);
        PureMVC.Patterns.Facade.Instance.SendNotification(HeroNotes.HIDE_HERO_SKILL_PANEL);
        PureMVC.Patterns.Facade.Instance.SendNotification(HeroNotes.HIDE_ONE_HERO_DETAIL_PANEL);
        PureMVC.Patterns.Facade.Instance.SendNotification(HeroNotes.HIDE_HERO_ALTAS_PANEL);
        heroDetailedInfoItem.Close();
    }

    /// <summary>
    /// Wraps forward with modulo. With 5 heroes, index 4 becomes 5 % 5 = 0, the first hero.
    /// </summary>
    void _OnBtnRightClick(GameObject go)
    {
        var list = proxy.GetFilterHeroes(_filterType);
		openHeroIndex++;
		openHeroIndex = openHeroIndex % list.Count;
	    UpdateAllInfo(list[openHeroIndex].tplID);
    }

	/// <summary>
	/// Wraps backward. With 5 heroes, index 0 becomes -1 and then -1 + 5 = 4, the last hero.
	/// </summary>
	void _OnBtnLeftClick(GameObject go)
    {
		var list = proxy.GetFilterHeroes(_filterType);
		openHeroIndex--;
		if(openHeroIndex < 0)
			openHeroIndex += list.Count;
        UpdateAllInfo(list[openHeroIndex].tplID);
    }

    /// <summary>
    /// Broadcasts the new hero id to the atlas, single-hero detail, skill content and all-hero
    /// detail views.
    /// </summary>
    void UpdateAllInfo(int tplID)
    {
        PureMVC.Patterns.Facade.Instance.SendNotification(HeroNotes.UPDATE_HERO_ALTAS_PANEL, tplID);
        PureMVC.Patterns.Facade.Instance.SendNotification(HeroNotes.UPDATE_ONE_HERO_DETAIL_PANEL, tplID);
        PureMVC.Patterns.Facade.Instance.SendNotification(HeroNotes.MOVE_SKILL_CONTENT, tplID);
        PureMVC.Patterns.Facade.Instance.SendNotification(HeroNotes.UPDATE_ALLHERO_DETAIL_PANEL, tplID);
    }

    public void UpdateHeroDetailedInfo()
    {
        // Syncs the cursor with tplID so the arrows step from this hero; FindIndex gives -1 if the
        // hero is not in the filtered list.
        openHeroIndex = proxy.GetFilterHeroes(_filterType).FindIndex(e => e.tplID == tplID);
        heroDetailedInfoItem.UpdateHeroDetailedInfoItem(tplID);
    }

    protected override void OnDestroy()
    {
        // Releases the hero animation camera singleton before the base teardown runs.
        HeroAnimationCamera.Instance.Dispose();
        base.OnDestroy();
    }
}
