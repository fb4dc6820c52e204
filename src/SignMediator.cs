/*
 * Opens and closes the four sign-in panels in answer to sign-in notifications. Each field holds
 * the live panel and is null when it is closed, so a repeated show is ignored and a hide with
 * nothing open does nothing. Opening the calendar first hides every other non-alert panel. Closing
 * it restores exactly those panels, using each panel's justHide flag.
 */
using UnityEngine;
using System.Collections;
using PureMVC.Interfaces;
using System.Collections.Generic;
using PureMVC.Patterns;
using NetProtocol;
using JZWLEngine.Managers;


public class SignMediator : Mediator
{
  
    public static string NAME="SignMediator";

    /// <summary>
    /// Null whenever the calendar is closed; UPDATE_SIGNIN_PANEL relies on this to skip refreshing.
    /// </summary>
    private SignInPanel _signInPanel;
    private SignInRewardPanel _signInRewardPanel;
    private SignInRewardItemInfoPanel _signInRewardItemInfoPanel;
    private GetSignInRewardPanel _getSignInRewardPanel;
    public SignMediator():base(NAME)
    {
    }

    public override void OnRegister()
    {
    }

    public override void OnRemove()
    {
        // Only the calendar reference is cleared here; the other three fields keep whatever they
        // held.
        _signInPanel = null;
    }

    public override IList<string> ListNotificationInterests()
    {
        List<string> notesList = new List<string>();
        notesList.Add(SignInNotes.SHOW_SIGNIN_PANEL);
        notesList.Add(SignInNotes.HIDE_SIGNIN_PANEL);
        notesList.Add(SignInNotes.UPDATE_SIGNIN_PANEL);
        notesList.Add(SignInNotes.SHOW_SIGNINREWARD_PANEL);
        notesList.Add(SignInNotes.HIDE_SIGNINREWARD_PANEL);
        notesList.Add(SignInNotes.SHOW_SIGNIN_ITEM_INFO);
        notesList.Add(SignInNotes.HIDE_SIGNIN_ITEM_INFO);
        notesList.Add(SignInNotes.SHOW_GET_SIGNIN_REWARD_PANEL);
        notesList.Add(SignInNotes.HIDE_GET_SIGNIN_REWARD_PANEL);
        return notesList;
    }

    public void _HideAllPanel()
    {
        // Every non-alert panel is flagged before any is deactivated, so _ShowAllPanel knows which
        // ones this call hid.
        Panel.allPanels.ForEach(p => { if (!(p is Alert)) p.justHide = true; });
        Panel.allPanels.ForEach(p => { if (!(p is Alert) && p != null) { p.gameObject.SetActive(false); } });
    }

    public void _ShowAllPanel()
    {
        // Only flagged panels are reactivated, then the flags are cleared on all panels so the
        // next hide starts fresh.
        Panel.allPanels.ForEach(p => { if (p != null && p.justHide) { p.gameObject.SetActive(true); } });
        Panel.allPanels.ForEach(p => { p.justHide = false; });
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case SignInNotes.SHOW_SIGNIN_PANEL:
                if (_signInPanel == null)
                {
                    // Other panels are hidden before the calendar is fetched, so the new calendar
                    // is not caught by the hide.
                    _HideAllPanel();
                    _signInPanel = Pool.Get("GUI_SignInPanel", Scene.Instance.uiLayer2D).GetComponent<SignInPanel>();
                    _signInPanel.UpdateSignInPanel();
                    SendNotification(TownNotes.UPDATE_SIGNINMONTH);
                }
                break;
            case SignInNotes.HIDE_SIGNIN_PANEL:
                if (_signInPanel != null)
                {
                    _signInPanel.ToClosePanel();
                    _signInPanel = null;
                }
                // Runs even when no calendar was open, so any panels still flagged are restored.
                _ShowAllPanel();
                break;
            case SignInNotes.UPDATE_SIGNIN_PANEL:
                if (_signInPanel != null)
                {
                    _signInPanel.UpdateSignInPanel();
                }
                break;
            case SignInNotes.SHOW_SIGNINREWARD_PANEL:
                if (_signInRewardPanel == null)
                {
                    _signInRewardPanel = Pool.Get("GUI_SignInRewardPanel", Scene.Instance.uiLayer2D).GetComponent<SignInRewardPanel>();
                }
                break;
            case SignInNotes.HIDE_SIGNINREWARD_PANEL:
                if (_signInRewardPanel != null)
                {
                    _signInRewardPanel.ToClosePanel();
                    _signInRewardPanel = null;
                }
                break;
            case SignInNotes.SHOW_SIGNIN_ITEM_INFO:
                if (_signInRewardItemInfoPanel == null)
                {
                    _signInRewardItemInfoPanel = Pool.Get("GUI_SignInRewardItemInfoPanel", Scene.Instance.uiLayer2D).GetComponent<SignInRewardItemInfoPanel>();
                    // Body must be an int day number, as sent by SignInRewardItem.
                    _signInRewardItemInfoPanel.UpdateSignInRewardItemInfoPanel((int)notification.Body);
                }
                break;
            case SignInNotes.HIDE_SIGNIN_ITEM_INFO:
                if (_signInRewardItemInfoPanel != null)
                {
                    _signInRewardItemInfoPanel.ToClosePanel();
                    _signInRewardItemInfoPanel = null;
                }
                break;
            case SignInNotes.SHOW_GET_SIGNIN_REWARD_PANEL:
                if (_getSignInRewardPanel == null)
                {
                    _getSignInRewardPanel = Pool.Get("GUI_GetSignInRewardPanel", Scene.Instance.uiLayer2D).GetComponent<GetSignInRewardPanel>();
                    // Content is filled once, at creation; a repeated show while the panel is open
                    // does not refresh it.
                    _getSignInRewardPanel.UpdateGetSignInRewardPanel();
                }
                break;
            case SignInNotes.HIDE_GET_SIGNIN_REWARD_PANEL:
                if (_getSignInRewardPanel != null)
                {
                    _getSignInRewardPanel.ToClosePanel();
                    _getSignInRewardPanel = null;
                }
                break;
        }
    }

}
