/*
 * Drives the chapter and battle screens of the book by reacting to PureMVC notifications.
 * Registering switches the camera to town and hides every panel. The battle panel and the level
 * panel are taken from the pool the first time they are needed, and both references are nulled
 * when they are recycled. A "show again" mode hides only the panels that are currently active,
 * remembers them and the chapter that was open, and then restores them when the battle panel is
 * hidden. Town UI states pushed here are popped by the matching show or hide method.
 */
using System;
using System.Collections.Generic;
using Config;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using JZWLEngine.Managers;
using UnityEngine;

public class BookMediator : Mediator
{
    /// <summary>
    /// Chapter that was open when the book was shown again; _HideBattlePanel returns to it, and if
    /// it is null the whole module is quit instead.
    /// </summary>
    private BookChapter _bookItemBeforShownAgain = null;
    /// <summary>
    /// True between _ShowBookAgain and _HideBookAgain; it decides which branch _HideBattlePanel
    /// takes.
    /// </summary>
    private bool _isBeShownAgain = false;
    /// <summary>
    /// Panels that _ShowBookAgain hid and _HideBookAgain must re-show; it is null outside that
    /// window.
    /// </summary>
    private List<Panel> _shownPanelBeforeShownAgain;
    /// <summary>
    /// Pooled battle panel, created lazily by _GotoTurn or _ShowBattlePanel and recycled in
    /// OnRemove.
    /// </summary>
    private BattlePanel _battlePanel;
    /// <summary>
    /// At most one level panel exists at a time; it is created on SHOW_BATTLE_LEVEL_PANEL and
    /// recycled on HIDE_BATTLE_LEVEL_PANEL.
    /// </summary>
    private BattleLevelPanel _battleLevelPanel;

    public new static string NAME = "BookMediator";

    public BookMediator ()
        : base (NAME)
    {
    }

    /// <summary>
    /// Looked up through the facade on every access rather than cached; the "as" cast yields null
    /// if no BookProxy is registered.
    /// </summary>
    public BookProxy proxy
    {
        get
        {
            return Facade.RetrieveProxy ( BookProxy.NAME ) as BookProxy;
        }
    }

    public override void OnRegister ()
    {
        CameraControl.instance.Change (CameraData.Type.Town);
        _BookHideAllPanel ();

    }

    /// <summary>
    /// Every panel is flagged with justHide before any of them is deactivated; _BookShowAllPanel
    /// reverses both steps and pops the same town UI state pushed here.
    /// </summary>
    public void _BookHideAllPanel ()
    {
        SendNotification ("PUSH_TOWNUI_STATE",TownBaseUI.State.Bar_Menu_DisableTask);

        Panel.allPanels.ForEach (p => {
            p.justHide = true;
        });
        Panel.allPanels.ForEach (p => p.gameObject.SetActive (false));
    }

    public void _BookShowAllPanel ()
    {
        SendNotification ("POP_TOWNUI_STATE", TownBaseUI.State.Bar_Menu_DisableTask);
        Panel.allPanels.ForEach (p => p.gameObject.SetActive (true));
        Panel.allPanels.ForEach (p => {
            p.justHide = false;
        });
    }

    public override void OnRemove ()
    {
        // Returns the battle panel to the pool and drops the reference so a recycled object is not
        // used again.
        Pool.Recycle (_battlePanel.gameObject);
        _battlePanel = null;
    }

    public override IList<string> ListNotificationInterests ()
    {
        List<string> lst = new List<string> ();
        lst.Add (BookNotes.BOOK_UPDATE_ORDINARY);
        lst.Add (BookNotes.BOOK_UPDATE_ELITE);
        lst.Add (BookNotes.BOOK_PAGING);
        lst.Add (BookNotes.BOOK_UPDATE);
        lst.Add (BookNotes.BOOK_QUIT);
        lst.Add ("EXTERNAL_ENTER_DOTA_SUCCESS");
        lst.Add (BookNotes.SHOW_BOOK_AGAIN);
        lst.Add (BookNotes.SHOW_BATTLE_PANEL);
        lst.Add (BookNotes.HIDE_BATTLE_PANEL);
        lst.Add (BookNotes.TOTURIAL_SHOW_BATTLE_LEVEL_PANEL);
        lst.Add (BookNotes.TOTURIAL_SHOW_BATTLE_LEVEL_PANEL_1);
        lst.Add (BookNotes.TOTURIAL_SHOW_BATTLE_LEVEL_PANEL_2);
        lst.Add (BookNotes.TOTURIAL_SHOW_BATTLE_LEVEL_PANEL_3);
        lst.Add (BookNotes.TOTURIAL_SHOW_BATTLE_LEVEL_PANEL_4);
        lst.Add (BookNotes.SHOW_BATTLE_LEVEL_PANEL);
        lst.Add (BookNotes.HIDE_BATTLE_LEVEL_PANEL);
        lst.Add (BookNotes.SHOW_PRE_CHAPTER);
        lst.Add (BookNotes.SHOW_NEXT_CHAPTER);
        lst.Add (BookNotes.GOTO_APPOINT_CHAPTER);
        lst.Add (BookNotes.GOTO_TURN);
        lst.Add (BookNotes.UPDATE_CHAPTER);
        lst.Add (BookNotes.STORE_BATTLE_PANEL_INFO);
        return lst;
    }

    public override void HandleNotification (INotification notification)
    {
        switch (notification.Name)
        {
            case BookNotes.SHOW_BOOK_AGAIN:{
                    // A null body keeps whatever chapter was stored earlier instead of clearing
                    // it.
                    if ( notification.Body != null )
                    {
                        _bookItemBeforShownAgain = notification.Body as BookChapter;
                    }

                    _ShowBookAgain ();
                    break;
                }

            case BookNotes.SHOW_BATTLE_PANEL:{
                    // The body must be a boxed int; it is unboxed first and then converted to
                    // DotaType.
                    _ShowBattlePanel ((DotaType)(int)notification.Body);
                    break;
                }

            case BookNotes.HIDE_BATTLE_PANEL:{
                    _HideBattlePanel ();
                    SendNotification ("TASK_HIDE_TARGET_PANEL", GotoCmd.Type.Turn);
                    break;
                }

            // Each tutorial note forwards to the matching OnTurnClick variant on the chapter panel
            // and is ignored while no battle panel or chapter panel exists.
            case BookNotes.TOTURIAL_SHOW_BATTLE_LEVEL_PANEL:{
                    if ( _battlePanel != null && _battlePanel.battleChapterPanel != null )
                    {
                        _battlePanel.battleChapterPanel.OnTurnClick ();
                    }
                    break;
                }
            case BookNotes.TOTURIAL_SHOW_BATTLE_LEVEL_PANEL_1:{
                    if ( _battlePanel != null && _battlePanel.battleChapterPanel != null )
                    {
                        _battlePanel.battleChapterPanel.OnTurnClick1 ();
                    }
                    break;
                }

            case BookNotes.TOTURIAL_SHOW_BATTLE_LEVEL_PANEL_2:{
                    if ( _battlePanel != null && _battlePanel.battleChapterPanel != null )
                    {
                        _battlePanel.battleChapterPanel.OnTurnClick2 ();
                    }
                    break;
                }

            case BookNotes.TOTURIAL_SHOW_BATTLE_LEVEL_PANEL_3:{
                    if ( _battlePanel != null && _battlePanel.battleChapterPanel != null )
                    {
                        _battlePanel.battleChapterPanel.OnTurnClick3 ();
                    }
                    break;
                }
            case BookNotes.TOTURIAL_SHOW_BATTLE_LEVEL_PANEL_4:{
                    if ( _battlePanel != null && _battlePanel.battleChapterPanel != null )
                    {
                        _battlePanel.battleChapterPanel.OnTurnClick4 ();
                    }
                    break;
                }

            case BookNotes.SHOW_BATTLE_LEVEL_PANEL:{
                    // The body is only read when the panel is created; if a level panel is already
                    // shown, this note just hides the battle panel title.
                    if ( _battleLevelPanel == null )
                    {
                        _battleLevelPanel = Pool.Get ("GUI_BattleLevelPanel", Scene.Instance.uiLayer2D).GetComponent<BattleLevelPanel> ();
                        _battleLevelPanel.UpdateLevelPanel (notification.Body as BookTurn);


                    }
                    // The title stays hidden while the level panel is up and comes back in
                    // HIDE_BATTLE_LEVEL_PANEL.
                    if ( _battlePanel != null )
                    {
                        _battlePanel.HideTitle ();
                    }
                    break;
                }
            case BookNotes.HIDE_BATTLE_LEVEL_PANEL:{
                    if ( _battleLevelPanel != null )
                    {
                        Pool.Recycle (_battleLevelPanel.gameObject);
                        _battleLevelPanel = null;
                    }
                    if ( _battlePanel != null )
                    {
                        _battlePanel.ShowTitle ();
                    }
                    break;
                }

            case BookNotes.SHOW_PRE_CHAPTER:{
                    _ShowPreChapter ();
                    break;
                }
            case BookNotes.SHOW_NEXT_CHAPTER :{
                    _ShowNextChapter ();
                    break;
                }
            case BookNotes.GOTO_APPOINT_CHAPTER:{
                    if ( _battlePanel != null )
                    {
						_battlePanel.Revert();
                    }
                    break;
                }
            case BookNotes.GOTO_TURN:{
                    // The body must be an object array holding the int turn id followed by an
                    // IsShowAgain callback.
                    object[] p = (object[])notification.Body;
                    _GotoTurn ((int)p [0], (BattlePanel.IsShowAgain)p [1]);
                    break;
                }

            case BookNotes.UPDATE_CHAPTER:{
                    if ( _battleLevelPanel != null )
                    {
                        // Refreshes the open level panel without a new turn; nothing happens if
                        // none is shown.
                        _battleLevelPanel.UpdateLevelPanel ();
                    }
                    break;
                }
            case BookNotes.STORE_BATTLE_PANEL_INFO:{
                    if ( _battlePanel != null )
                    {
                        _battlePanel.Store ();
                    }
                    break;
                }
            default:
                break;
        }
    }

    private void _ShowPreChapter ()
    {
        if ( _battlePanel != null )
        {
            _battlePanel.GotoPreChapter ();
        }
    }

    private void _ShowNextChapter ()
    {
        if ( _battlePanel != null )
        {
            _battlePanel.GotoNextChapter ();
        }
    }

    /// <summary>
    /// Creates the battle panel if needed and snapshots its turn, arrow and dota type. If
    /// proxy.isShowLast is set, it reverts the panel and clears that flag; otherwise it jumps to
    /// turnId with a finger arrow. When proxy.isShowAgain is set, the snapshot is saved to the
    /// proxy. Example: the panel shows turn 5 and GOTO_TURN asks for turn 8 with isShowAgain true,
    /// so the panel moves to 8 and proxy.lastTurnId becomes 5.
    /// </summary>
    private void _GotoTurn (int turnId, BattlePanel.IsShowAgain callBack)
    {
        UnityEngine.Debug.Log ( "_GotoTurn" );
        CameraControl.instance.Change ( CameraData.Type.Town );
        if ( _battlePanel == null )
        {
            GameObject go = Pool.Get ( "GUI_BattlePanel", Scene.Instance.uiLayer2D );
            _battlePanel = go.GetComponent<BattlePanel> ();

        }
        // The snapshot must be taken before Revert or GotoChapter changes these values.
        int lastTurnId = _battlePanel.turnId;
        BattleChapterPanel.ArrowType lastArrowType = _battlePanel.arrowType;
        DotaType lastDotaType = _battlePanel.dotaType;
        if (  proxy.isShowLast )
        {
            _battlePanel.Revert ();
            // Clearing the flag and lastTurnId makes the next call navigate normally instead of
            // reverting again.
            proxy.isShowLast = false;
            proxy.lastTurnId = 0;
        } else
        {
            _battlePanel.GotoChapter ( turnId, BattleChapterPanel.ArrowType.FINGER, true, callBack );
        }


        if ( proxy.isShowAgain )
        {
            proxy.lastTurnId = lastTurnId;
            proxy.lastArrowType = lastArrowType;
            proxy.lastDotaType = lastDotaType;
        }
    }

    private void _ShowBattlePanel (DotaType dotaType)
    {
        CameraControl.instance.Change (CameraData.Type.Town);
        if ( _battlePanel == null )
        {
            GameObject go = Pool.Get ("GUI_BattlePanel", Scene.Instance.uiLayer2D);
            _battlePanel = go.GetComponent<BattlePanel> ();

        }
        // Opens the current chapter with an ARROW marker, whereas _GotoTurn uses FINGER.
        _battlePanel.GetCurrentChapter (dotaType, BattleChapterPanel.ArrowType.ARROW, true);

    }

    private void _HideBattlePanel ()
    {
        // There are three outcomes: shown again with a stored chapter restores the hidden panels
        // and reopens that chapter; shown again without one restores them and quits; otherwise the
        // module quits.
        if ( _isBeShownAgain )
        {
            _HideBookAgain ();

            if ( _bookItemBeforShownAgain != null )
            {
                proxy.currentChapter = _bookItemBeforShownAgain as BookChapter;
                proxy.GotoTurn (0, false);
                // The stored chapter is consumed so a later hide does not reopen it.
                _bookItemBeforShownAgain = null;
            } else
            {
                _QuitBookModule ();
            }
        } else
        {
            _QuitBookModule ();
        }
    }

    private void _ShowBookAgain ()
    {
        _isBeShownAgain = true;
        SendNotification ( "PUSH_TOWNUI_STATE", TownBaseUI.State.Bar_DisableMenu );
        // Only panels that are active now, excluding the battle panel, are captured, so
        // _HideBookAgain re-shows exactly these and not panels that were already hidden.
        _shownPanelBeforeShownAgain = Panel.allPanels.FindAll ( p => p.gameObject.activeSelf && p != _battlePanel );
        _shownPanelBeforeShownAgain.ForEach ( p => {
            p.justHide = true;
        } );
        _shownPanelBeforeShownAgain.ForEach ( p => p.gameObject.SetActive ( false ) );
    }

    private void _HideBookAgain ()
    {
        SendNotification ( "POP_TOWNUI_STATE", TownBaseUI.State.Bar_DisableMenu );
        // Panels destroyed while hidden compare equal to null; they are logged and removed so the
        // activation loop below does not touch them.
        _shownPanelBeforeShownAgain.ForEach ( item => { if ( item == null ) { JZLog.LogError ( item ); } } );
        _shownPanelBeforeShownAgain.RemoveAll ( item => item == null );
        _shownPanelBeforeShownAgain.ForEach ( p => p.gameObject.SetActive ( true ) );

        _shownPanelBeforeShownAgain.ForEach ( p => {
            p.justHide = false;
        } );
        // Resetting both fields ends "show again" mode, so the next hide quits the module.
        _shownPanelBeforeShownAgain = null;
        _isBeShownAgain = false;
    }

    private void _QuitBookModule ()
    {
        // The module is removed before the camera and panels are restored.
        ModuleManager.instance.RemoveAdditionalModule ( typeof ( BookModule ) );
        CameraControl.instance.Change ( CameraData.Type.Town );
        _BookShowAllPanel ();
    }
}
