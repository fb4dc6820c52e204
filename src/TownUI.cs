/*
 * Builds the concrete town screen on top of TownBaseUI. It adds the chat and right-bar click
 * handlers, the sign-in marker, and a download-gift marker that also opens the gift panel the
 * first time it qualifies. _UpdateState lays out the screen for the top State, or restores the
 * saved chat and horn visibility when the stack is empty. It then sets the panel depth from the
 * last recorded depth.
 */
using System;
using UnityEngine;
using JZWLEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using JZWLEngine.Managers;

public class TownUI : TownBaseUI
{
    public UISprite showSignIn;
    public UISprite downGift;
    /// <summary>
    /// Makes sure the gift panel opens automatically at most once per instance.
    /// </summary>
    private bool _firstInDownloadGift = true;
    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(btnShowRightTownBar).onClick += _OnClickRightTownBar;
        Pool.GetComponent<UIEventListener>(btnChat).onClick += _OnClickChat;

        // The base _Init runs after these handlers are attached and itself calls UpdatePlayerInfo,
        // which reaches UpdateOtherInfo through _afterUpdateUserInfo.
        base._Init();

        UpdateOtherInfo();
    }

    /// <summary>
    /// Re-checks the gift marker on every player info update, since the level may have changed.
    /// </summary>
    protected override void _afterUpdateUserInfo()
    {
        UpdateOtherInfo();
    }

	public void UpdateOtherInfo()
	{
        _updateDownloadGifStatus();
    }

	protected void _OnClickDownGift(GameObject go)
	{
        Facade.Instance.SendNotification("SHOW_DOWN_GIFT_PANEL");
	}

    /// <summary>
    /// Does nothing if downGift is null or GameConfig.USE_RESOURCES is set. Otherwise the marker is
    /// hidden unless the level is at least 9 and the gift download is unfinished. For example,
    /// level 8 stays hidden; level 9 unfinished opens the gift panel the first time and shows the
    /// marker.
    /// </summary>
    private void _updateDownloadGifStatus()
    {
        if (downGift == null || GameConfig.USE_RESOURCES){
            return;
        }
        downGift.gameObject.SetActive(false);
        if (PlayerManager.instance.player.playerLevel < 9)
        {
            downGift.gameObject.SetActive(false);
        }
        else
        {
            if (!VersionHelper.instance.IsFinishDownloadGift())
            {
               if (_firstInDownloadGift)
               {
                  _OnClickDownGift(null);
                  _firstInDownloadGift = false;
               }
               downGift.gameObject.SetActive(true);
            }
        }
    }
    /// <summary>
    /// Base cleanup runs first, then this class's own click handlers are removed.
    /// </summary>
    protected override void _Dispose()
    {
        base._Dispose();
        Pool.GetComponent<UIEventListener>(btnShowRightTownBar).onClick -= _OnClickRightTownBar;
        Pool.GetComponent<UIEventListener>(btnChat).onClick -= _OnClickChat;
    }

    /// <summary>
    /// Called every second by the base poller and on each UPDATESIGNINSHOW event.
    /// </summary>
    protected override void _UpdateSignShow()
    {
        showSignIn.gameObject.SetActive(SignInManager.instance.isOperate);
    }
	protected override void _UpdateState ()
	{
		if (_states.Count > 0)
		{
			switch (_states[_states.Count-1])
			{
				// Keeps the right group visible but hides chat, hero object and horn.
				case State.Bar_Menu_DisableTask:
					center.SetActive(true);
					hideButton.SetActive(false);
                    goRight.SetActive(true);
					btnChat.gameObject.SetActive(false);
				    heroObject.gameObject.SetActive(false);
					horn.SetActive(false);
					break;
				// Like Bar_Menu_DisableTask, but also hides the right group.
				case State.Bar_DisableMenu:
					center.SetActive(true);
					hideButton.SetActive(false);
                    goRight.SetActive(false);
					btnChat.gameObject.SetActive(false);
                    heroObject.gameObject.SetActive(false);
                    horn.SetActive(false);
					break;
				default:
					break;
			}
		}
		else
		{
			center.SetActive(true);
			hideButton.SetActive(true);
            goRight.SetActive(true);
			// _depths is popped together with _states, so this holds whenever the stack is empty;
			// the horn then shows a notice that arrived meanwhile.
			if (_depths.Count <= 0)
			{
				horn.SetActive(_bHornState);
			}
			btnChat.gameObject.SetActive(_bChatButtonState);
            heroObject.gameObject.SetActive(true);
		}

		if (_depths.Count > 0)
		{
			// Example: base depth 10 and last recorded depth 30 give 10 + 30 - 5 = 35.
			_panel.depth = _baseDepth + _depths[_depths.Count-1] - 5;
		}
		else
		{
			_panel.depth = _baseDepth;
		}

		// Refreshes the gift marker after every layout change.
		UpdateOtherInfo();
	}
}
