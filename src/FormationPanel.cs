/*
 * Builds the formation screen. UpdateContent sets the fight or confirm button look from the
 * proxy's mode, shows team power and fills three Phalanx rows with FormationItem tiles for the
 * Front, Middle and Back hero groups. _Init wires the close and fight buttons, fills the content,
 * then schedules a SHOW_TEAMER notification just after popOutTime. _Dispose undoes the wiring and
 * cancels that call if it has not fired yet. The fight button hands the team to
 * FormationProxy.SaveAndQuit and the close button calls Quit.
 */
using System;
using System.Collections.Generic;
using JZWLEngine.Managers;
using UnityEngine;
using PureMVC.Patterns;

public class FormationPanel : Panel
{
    /// <summary>
    /// Columns per phalanx row; also the divisor for the row count in _ShowHeroByFilterType.
    /// </summary>
    public const int MAX_HEROS_PER_ROW = 2;

    public UILabel txtPower;

    public Phalanx firstPhalanx;
    public Phalanx secondPhalanx;
    public Phalanx thirdPhalanx;

    public UIButton btnClose;

    public UIButton btnWebClose;

    public UIButton btnFight;
    public UILabel txtfight;

    public UISprite imgFight;
    public UISprite imgConfirm;

    public UILabel txtExpeditionLimit;

    public UIScrollView uiScrollView;

    public List<Animation> animationLight;

    public Color hoverColor;

    public string offsetSpriteName;

    public int offset;

    private MutualDepthController _layerManager;

    private UIPanel _uiScrollViewPanel;

    //-- depth
    public int btnMenuSeletedDepth = 3;
    public int btnMenuUnselectDepth = 1;

    string _selectHeroNotice;

    private FormationProxy.FilterType _filterType;

    public FormationProxy proxy
    {
        get { return Facade.Instance.RetrieveProxy(FormationProxy.NAME) as FormationProxy; }
    }

    protected override void _Init()
    {
        _selectHeroNotice = OTManager.Get("select_hero_to_fight");
        Pool.GetComponent<UIEventListener>(btnClose).onClick += OnClickBtnClose;
        Pool.GetComponent<UIEventListener>(btnFight).onClick += OnClickBtnFight;
        
        // Hidden only when assigned in the inspector; Unity's implicit bool treats a missing
        // reference as false.
        if (btnWebClose)
        {
            btnWebClose.gameObject.SetActive(false);
        }
        btnClose.gameObject.SetActive(true);

        _uiScrollViewPanel = uiScrollView.gameObject.GetComponent<UIPanel>();
        if (_uiScrollViewPanel == null)
        {
            JZLog.Log("UIScrollView Panel No Find ！！！");
        }
        UpdateContent();

        // Invoke finds the method by its string name, so renaming _showSelectHero breaks this call
        // and the CancelInvoke in _Dispose without any compile error.
        Invoke("_showSelectHero", popOutTime + .01f);
    }

    private void _showSelectHero()
    {
        Facade.Instance.SendNotification("SHOW_TEAMER");
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(btnClose).onClick -= OnClickBtnClose;
        Pool.GetComponent<UIEventListener>(btnFight).onClick -= OnClickBtnFight;
        if (IsInvoking("_showSelectHero"))
        {
            CancelInvoke("_showSelectHero");
        }
    }

    private bool canForceQuit;

    public void TeamFull()
    {
        animationLight.ForEach((item) =>
        {
            item.Play();
        });
    }

    public void OnClickBtnFight()
    {
        OnClickBtnFight(gameObject);
    }

    private void OnClickBtnFight(GameObject go)
    {
        Audio.PlayClickOk();
        // An empty team is never saved; the click only shows the select-hero hint.
        if (proxy.team.Count > 0)
        {
            proxy.SaveAndQuit();
            // Arena removes the formation module here directly. Other modes disable touch instead,
            // and Pve also asks for the battle panel info to be stored.
            if (proxy.type == (byte) FormationModule.Type.Arena)
            {
                ModuleManager.instance.RemoveAdditionalModule(typeof(FormationModule));
            }
            else
            {
                DisableTouch();
                if (proxy.type == (byte) FormationModule.Type.Pve)
                {
                    Facade.Instance.SendNotification("STORE_BATTLE_PANEL_INFO");
                }
            }
        }
        else
        {
            Hint.Show(_selectHeroNotice);
        }
    }

    private void OnClickBtnClose(GameObject go)
    {
        Audio.PlayClip("Return");
        proxy.Quit();
    }

    public void UpdateContent()
    {
        // Arena shows the confirm sprite and label and points the button's tween at them. Other
        // modes keep the fight sprite as the tween target.
        if (proxy.type == (byte) FormationModule.Type.Arena)
        {
            imgConfirm.enabled = true;
            txtfight.enabled = true;

            imgFight.enabled = false;

            btnFight.tweenTarget = imgConfirm.gameObject;
            imgFight.gameObject.SetActive(false);
        }
        else
        {
            imgConfirm.enabled = false;
            txtfight.enabled = false;
            btnFight.tweenTarget = imgFight.gameObject;
        }

        // teamPower is summed on each read, so this label is only as current as the last
        // UpdateContent call.
        txtPower.text = proxy.teamPower.ToString();

        txtExpeditionLimit.enabled = proxy.type == (byte) FormationModule.Type.Expedition;

        _ShowHeroByFilterType(FormationProxy.FilterType.Front, firstPhalanx);
        _ShowHeroByFilterType(FormationProxy.FilterType.Middle, secondPhalanx);
        _ShowHeroByFilterType(FormationProxy.FilterType.Back, thirdPhalanx);
    }

    private void _ShowHeroByFilterType(FormationProxy.FilterType filterType, Phalanx phalanx)
    {
        List<HeroData> heroes = proxy.GetFilterHeroes(filterType);
        if (heroes.Count == 0)
        {
            phalanx.Reset(0, 0, 0);
        }
        else
        {
            // Rows are the count divided by MAX_HEROS_PER_ROW, rounded up: 5 heroes give (4 / 2) +
            // 1 = 3 rows, and 2 heroes give 1. The loop below indexes phalanx.items up to
            // heroes.Count - 1, so Reset must leave at least that many items.
            phalanx.Reset(((heroes.Count - 1) / MAX_HEROS_PER_ROW) + 1, MAX_HEROS_PER_ROW, heroes.Count);
        }
        
        for(int i = 0; i < heroes.Count; i++)
        {
            phalanx.items[i].GetComponent<FormationItem>().UpdateContent(heroes[i]);
        }
    }

    public Vector3 GetScrollViewPanelCenter()
    {
        Vector3[] panelLocalCornerPositions = _uiScrollViewPanel.worldCorners;
        for (int i = 0; i < 4; i++)
        {
            Vector3 p = panelLocalCornerPositions[i];
            p = uiScrollView.gameObject.transform.InverseTransformPoint(p);
            panelLocalCornerPositions[i] = p;
        }
        // The corners are moved into the scroll view's local space. In NGUI corner 0 is
        // bottom-left and corner 2 is top-right, so halfway between them is the panel's center in
        // that space.
        return Vector3.Lerp(panelLocalCornerPositions[0], panelLocalCornerPositions[2], 0.50f);
    }
}
