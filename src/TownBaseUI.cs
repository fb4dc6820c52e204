/*
 * Runs the town screen's base panel. It fills the player name, level, VIP, icon, coin, diamond and
 * stamina labels from PlayerManager.me, toggles the mail and hot-area markers, and turns button
 * clicks into PureMVC notifications. _Init attaches click handlers, manager events and the
 * protocol 64016 listener, and _Dispose removes the same set; OnEnable starts a one-second polling
 * coroutine that _Dispose stops. Other panels can push and pop State values, each with a recorded
 * depth. Before the first push, the chat and horn visibility is saved so a subclass's _UpdateState
 * can restore it once the stack empties.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using JZWLEngine;
using JZWLEngine.Net.Protocol;
using PureMVC.Interfaces;
using UnityEngine;
using JZWLEngine.Managers;
using PureMVC.Patterns;

public class TownBaseUI : Panel {
	
	public GameObject horn;
	public UIButton btnShowRightTownBar;
	public GameObject hideButton;
	public UIButton btnChat;
    public UIButton btnSignIn;
    public UIButton btnBindFacebook;
    public GameObject heroObject;
	public GameObject center;
    public GameObject goRight;
    public UILabel txtPlayerCoin;
	public UILabel txtPlayerDiamond;
	public UILabel txtPlayerPhysicalStrength;
	public UILabel txtPlayerLevel;
	public UILabel txtPlayerName;
	public GameObject goVIPParent;
	public UILabel vipLevel;
	public UISprite pngPlayerIcon;
	public UILabel txtSignMonth;

	/// <summary>
	/// The top of _states selects the layout; None is what GetCurrentState returns when nothing is
	/// pushed.
	/// </summary>
	public enum State
	{
		None = 0,
		Bar_Menu_DisableTask = 1,
		Bar_DisableMenu,
	}

	/// <summary>
	/// Used as a stack: PushState appends, and PopState removes only the last entry and only when
	/// it matches the requested state.
	/// </summary>
	protected List<State> _states = new List<State>();
	/// <summary>
	/// Runs parallel to _states: each entry is AdjustPanelDepth's result at push time, and both
	/// lists are pushed and popped together so their counts stay equal.
	/// </summary>
	protected List<int> _depths = new List<int>();
	
	/// <summary>
	/// Read once in Awake, before any push changes the panel depth, so the panel can return to it
	/// when the stack empties.
	/// </summary>
	protected int _baseDepth;
	protected UIPanel _panel;
	
	/// <summary>
	/// Chat button visibility saved just before the first push, so it can be restored after the
	/// last pop.
	/// </summary>
	public bool _bChatButtonState;
	/// <summary>
	/// Set whenever a system notice arrives, even while states are pushed and the horn must stay
	/// hidden, so it can be shown later.
	/// </summary>
	protected bool _bHornState;
	/// <summary>
	/// Flipped on each tween finish and reset to false in _Init.
	/// </summary>
	private bool _isPop;
	/// <summary>
	/// Never assigned here, so the filter passed in _ShowToturial is the enum's default value.
	/// </summary>
	private HeroProxy.FilterType _filterType;
    /// <summary>
    /// Resolved when the component is constructed, not in _Init.
    /// </summary>
    private HeroProxy proxy = Facade.Instance.RetrieveProxy(HeroProxy.NAME) as HeroProxy;

    public UISprite mainShow;
	
	protected override bool _fixDepth { 
		get{ 
			return true;
		}
	}

    string MAIN_DOWN = "main_down_button";
    string MAIN_UP = "main_up_button";

    public GameObject showMailIn;
    /// <summary>
    /// Starts the poller by name each time the panel is enabled; the string form is what lets
    /// StopCoroutine("_UpdateHotArea") in _Dispose stop it.
    /// </summary>
    protected void OnEnable () {
		base.OnEnable ();

        StartCoroutine("_UpdateHotArea");
	}

	/// <summary>
	/// Caches the UIPanel and its starting depth before any state push changes it.
	/// </summary>
	protected void Awake()
	{
		base.Awake();
        _panel = GetComponent<UIPanel>();
		_baseDepth = _panel.depth;
	}

	protected override void _Init ()
	{
		Pool.GetComponent<UIEventListener>(pngPlayerIcon).onClick += _OnClickBtnPlayerInfo;
	    Pool.GetComponent<UIEventListener>(btnSignIn).onClick += _OnClickSignIn;
        // 顶部玩家信息
        UpdatePlayerInfo();
        UpdateSignMonth();
        _OnMailUpdate();
        _isPop = false;

        // Each subscription here has a matching removal in _Dispose; any new one needs its removal
        // there too, or the manager keeps calling into a disposed panel.
        EventManager.AddListener<System.Action>(PlayerManager.instance, "UPDATE_PLAYER", UpdatePlayerInfo);
        EventManager.AddListener<System.Action>(HornManager.instance, "SYSTEM_NOTICE", _OnHornGetData);
        EventManager.AddListener<System.Action>(SignInManager.instance, "UPDATESIGNINSHOW", _UpdateSignShow);
        EventManager.AddListener<System.Action>(MailManager.instance, "UPDATE_MAILS", _OnMailUpdate);
        // Protocol 64016 carries stamina updates; see _OnGetPhysicalStrength.
        ProtocolManager.AddListener<PtAction<NetProtocol.UpdatePhysicalStrength>>(64016, _OnGetPhysicalStrength);

        Audio.PlayBGM();
    }

    /// <summary>
    /// Loops until stopped. Each second it shows mainShow if any of hero, activity or task can be
    /// operated, then refreshes the sign-in marker through the subclass hook.
    /// </summary>
    protected virtual IEnumerator _UpdateHotArea()
    {
        while (true)
        {
            if (HeroManager.instance.CanOperate() || TaskManager.instance.CanActivityOperate() || TaskManager.instance.CanTaskOperate())
                mainShow.gameObject.SetActive(true);
            else
                mainShow.gameObject.SetActive(false);
            _UpdateSignShow();
            yield return new WaitForSeconds(1f);
        }
    }
    protected void _OnMailUpdate()
    {
        if (MailManager.instance.isHaveReadableMail)
        {
            showMailIn.gameObject.SetActive(true);
        }
        else
        {
            showMailIn.gameObject.SetActive(false);
        }
        
    }

	protected void _OnClickRightTownBar(GameObject go)
    {
        Audio.PlayClickOk();
        Facade.Instance.SendNotification("SHOW_TOWNUI_RIGHT_BAR");
	}

	/// <summary>
	/// Hides the chat button while the chat panel is open; the action sent with SHOW_CHAT_PANEL
	/// shows it again, and the right bar is hidden first.
	/// </summary>
	protected void _OnClickChat(GameObject go)
	{
        btnChat.gameObject.SetActive(false);

        Action action = delegate ()
        {
            btnChat.gameObject.SetActive(true);
        };
        Facade.Instance.SendNotification("HIDE_TOWNUI_RIGHT_BAR");
        Facade.Instance.SendNotification("SHOW_CHAT_PANEL", action);
	}

	/// <summary>
	/// The horn appears at once only when no state depths are recorded; the flag lets a later
	/// _UpdateState show it after the stack empties.
	/// </summary>
	void _OnHornGetData()
	{
		if (_depths.Count <= 0)
		{
			horn.SetActive(true);
		}
		_bHornState = true;
	}

    /// <summary>
    /// Only errCode 0 updates the label; any other code leaves it unchanged. Stamina above the
    /// maximum is wrapped in NGUI colour markup, e.g. 130 with max 120 gives "[03e2fc]130[-]/120",
    /// while 80 gives "80/120".
    /// </summary>
    void _OnGetPhysicalStrength(int errCode, NetProtocol.UpdatePhysicalStrength down = null)
    {
        if (errCode == 0)
        {
            var updateStrength = down.physicalStrength;
            var strengthMax = PlayerManager.me.playerMaxPhysicalStrength;
            if (updateStrength > strengthMax)
            {
                txtPlayerPhysicalStrength.text = "[03e2fc]" + updateStrength.ToString() + "[-]/" + strengthMax.ToString();
            }
            else
            {
                txtPlayerPhysicalStrength.text = updateStrength.ToString() + "/" + strengthMax.ToString();
            }
        }
    }

    /// <summary>
    /// Leaves the label unchanged when the sign-in proxy or its daily data is missing.
    /// </summary>
    public void UpdateSignMonth()
    {
        var proxy = Facade.Instance.RetrieveProxy(SignInProxy.NAME) as SignInProxy;
        if (proxy != null && proxy.dailySignData != null)
        {
            txtSignMonth.text = proxy.dailySignData.month.ToString();
        }
    }

    /// <summary>
    /// Hook run at the end of every UpdatePlayerInfo; empty here.
    /// </summary>
    protected virtual void _afterUpdateUserInfo()
    {
    }
    /// <summary>
    /// Called in _Init and on every UPDATE_PLAYER event. The VIP group shows only when the VIP
    /// level is above 0, but the vipLevel label is written either way.
    /// </summary>
    public void UpdatePlayerInfo()
	{
		txtPlayerName.text = PlayerManager.me.playerName;
		txtPlayerLevel.text = PlayerManager.me.playerLevel.ToString();
        UIUtil.SetPlayerIconSprite(pngPlayerIcon, PlayerManager.me.playerIcon.ToString());

		if(goVIPParent != null)
			goVIPParent.SetActive(PlayerManager.me.playerVipLevel>0);

		vipLevel.text = PlayerManager.me.playerVipLevel.ToString();
        _afterUpdateUserInfo();
    }

	private void _OnClickBtnPlayerInfo (GameObject go)
	{
        Audio.PlayClickOk();
        Facade.Instance.SendNotification("SHOW_PLAYER_PANEL");
	}

    private void _OnClickSignIn(GameObject go)
    {
        Audio.PlayClickOk();
        Facade.Instance.SendNotification("SHOW_SIGNIN_PANEL");
    }

	/// <summary>
	/// Undoes _Init and OnEnable: stops the poller, then removes the same handlers and listeners
	/// that were added.
	/// </summary>
	protected override void _Dispose ()
	{
        StopCoroutine("_UpdateHotArea");

        Pool.GetComponent<UIEventListener>(pngPlayerIcon).onClick -= _OnClickBtnPlayerInfo;
		Pool.GetComponent<UIEventListener>(btnSignIn).onClick -= _OnClickSignIn;

        EventManager.RemoveListener<System.Action>(PlayerManager.instance, "UPDATE_PLAYER", UpdatePlayerInfo);
        EventManager.RemoveListener<System.Action>(HornManager.instance, "SYSTEM_NOTICE", _OnHornGetData);
        EventManager.RemoveListener<System.Action>(SignInManager.instance, "UPDATESIGNINSHOW", _UpdateSignShow);
        EventManager.RemoveListener<System.Action>(MailManager.instance, "UPDATE_MAILS", _OnMailUpdate);
        ProtocolManager.RemoveListener<PtAction<NetProtocol.UpdatePhysicalStrength>>(64016, _OnGetPhysicalStrength);

	}

    protected virtual void _UpdateSignShow()
    {
    }

	/// <summary>
	/// Coin and diamond labels change only when this is called; _Init does not call it.
	/// </summary>
	public void UpdateContent()
	{
		txtPlayerCoin.text = PlayerManager.me.playerCoin.ToString();
		txtPlayerDiamond.text = PlayerManager.me.playerDiamond.ToString();

	}

	/// <summary>
	/// Same formatting as _OnGetPhysicalStrength, but reads the cached player value instead of a
	/// protocol message.
	/// </summary>
	public void UpdatePs()
	{
		var updateStrength = PlayerManager.me.playerPhysicalStrength;
		var strengthMax = PlayerManager.me.playerMaxPhysicalStrength;
		if (updateStrength > strengthMax)
		{
			txtPlayerPhysicalStrength.text = "[03e2fc]" + updateStrength.ToString () + "[-]/" + strengthMax.ToString ();
		}
		else
		{
			txtPlayerPhysicalStrength.text = updateStrength.ToString () + "/" + strengthMax.ToString ();
		}
	}

	public void OnTweenUIlistFinish()
	{
		_isPop = !_isPop;
	}
	/// <summary>
	/// The snapshot is taken only when the stack is empty, so nested pushes cannot overwrite the
	/// visibility from before any overlay.
	/// </summary>
	public virtual void PushState (State state)
	{
		JZLog.Log("--------push townui state--->" + state);
		if (_states.Count <= 0) {
			_bChatButtonState = btnChat.gameObject.activeSelf;
			_bHornState = horn.activeSelf;
		}
		
		_depths.Add (AdjustPanelDepth ());
		_states.Add (state);
		
		_UpdateState ();
	}
	
	/// <summary>
	/// States must be popped in reverse push order. An empty stack or a mismatched top logs an
	/// error and leaves both lists untouched. After a successful pop, the layout is reapplied and
	/// the new-hero tutorial is checked.
	/// </summary>
	public void PopState (State state)
	{
		JZLog.Log("--------pop townui state--->" + state);
		if (_states.Count < 1) {
			Debug.LogError("_states' count is 0");
			return;
		}
		
		if (_states[_states.Count-1] != state) {
			Debug.LogError("pop state error!");
			return;
		}
		
		_states.RemoveAt(_states.Count-1);
		_depths.RemoveAt(_depths.Count-1);
		
		_UpdateState ();
        _ShowToturial();
	}


	/// <summary>
	/// Requests the Get_New_Hero tutorial only when Learn_Exchange_Coin is passed, Get_New_Hero is
	/// not, and at least one hero can be called.
	/// </summary>
	private void _ShowToturial()
	{
		if (GuideModule.IsToturialPassed(ToturialType.Learn_Exchange_Coin) 
			&& !GuideModule.IsToturialPassed(ToturialType.Get_New_Hero)
            && proxy.GetFilterCanCallHeroes(_filterType).Count > 0)
			Facade.Instance.SendNotification("SHOW_TOTURIAL", new object[]{ToturialType.Get_New_Hero, 1});
	}
	
	public State GetCurrentState()
	{
		if(_states.Count > 0){
			return _states[_states.Count-1];
		}
		
		return State.None;
	}

	/// <summary>
	/// Subclass hook that applies the layout for the current top state; empty here.
	/// </summary>
	protected virtual void _UpdateState ()
	{
	}
}
