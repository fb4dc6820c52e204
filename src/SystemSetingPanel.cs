/*
 * Settings panel that toggles sound and several reminder switches, mirroring each state onto its
 * labels and sprite. On init it reads sound from PlayerPrefs and three reminders from the player's
 * jpushFlag bits, and it listens for player updates to read those bits again. Every toggle flips a
 * field and calls UpdateInformation, which applies sound to Audio at once. The three server-backed
 * reminders are sent only on close, when _OnClose packs them into a byte and sends it if it
 * differs from the player's current flag. _Dispose removes every handler that _Init added and pops
 * the town UI state pushed there.
 */
using UnityEngine;
using PureMVC.Patterns;
using JZWLEngine.Managers;

public class SystemSetingPanel : Panel
{
    private const string SOUND_COLSE = "playerinfo_button_sound_off_1";
    private const string SOUND_OPEN = "playerinfo_button_sound_on_1";
    private enum JPushFag : int
    {
        Strength = 0,
        Shop = 1,
        PVP = 3
    }
  
    
    public UIButton m_btnClose;
    public UIButton m_btnExchange;
    public UIButton m_btnInvitation;
    public UIButton m_btnSound;
    public UIButton m_btnStrength1;
    public UIButton m_btnStrength2;
    public UIButton m_btnShop1;
    public UIButton m_btnPVP;
    public UIButton m_btnFullPhyStrength;
    public UIButton m_btnFullSkillPoint; 
    public UILabel m_labStrength1;
    public UILabel m_labStrength2;
    public UILabel m_labShop1;
    public UILabel m_labPVP;
    public UILabel m_labFullPhyStrength;
    public UILabel m_labFullSkillPoint;
    public UILabel m_labSound;
    public UISprite m_spSound;

    /// <summary>
    /// True means on. Strength2, FullPhyStrength and FullSkillPoint are reset on each init and are
    /// never packed into the server flag.
    /// </summary>
    private bool m_bOpenSound = false;
    private bool m_bRemindStrength1 = false;
    private bool m_bRemindStrength2 = false;
    private bool m_bRemindShop1 = false;
    private bool m_bRemindPVP = false;
    private bool m_bRemindFullPhyStrength = false;
    private bool m_bRemindFullSkillPoint = false;

    /// <summary>
    /// Localised texts loaded in _Init; they must be set before the first UpdateInformation call.
    /// </summary>
    private string _open;
    private string _close;
    private string _soundOpen;
    private string _soundClose;
  


    public PlayerProxy proxy { get { return Facade.Instance.RetrieveProxy(PlayerProxy.NAME) as PlayerProxy; } }
    
	protected override void _Init()
    {
        // Removed in _Dispose; each player update re-reads the three server reminders.
        EventManager.AddListener<System.Action>(PlayerManager.instance, "UPDATE_PLAYER", _OnPlayerSetingUpdate, false, false);
        _soundOpen = OTManager.Get("sound_open");
        _soundClose = OTManager.Get("sound_close");
        _open = OTManager.Get("open");
        _close = OTManager.Get("close");       

		Pool.GetComponent<UIEventListener>(m_btnClose).onClick += this._OnClose;
		Pool.GetComponent<UIEventListener>(m_btnSound).onClick += this._OnClickSound;
        Pool.GetComponent<UIEventListener>(m_btnInvitation).onClick += this._OnClickInvitation;
        Pool.GetComponent<UIEventListener>(m_btnStrength1).onClick += this._OnClickStrength1;
        Pool.GetComponent<UIEventListener>(m_btnStrength2).onClick += this._OnClickStrength2;
        Pool.GetComponent<UIEventListener>(m_btnShop1).onClick += this._OnClickShop;
        Pool.GetComponent<UIEventListener>(m_btnPVP).onClick += this._OnClickPVP;
        Pool.GetComponent<UIEventListener>(m_btnFullPhyStrength).onClick += this._OnClickFullPhyStrength;
        Pool.GetComponent<UIEventListener>(m_btnFullSkillPoint).onClick += this._OnClickFullSkillPoint;
        Pool.GetComponent<UIEventListener>(m_btnExchange).onClick += this._OnClickExchange;  

        m_btnExchange.gameObject.SetActive(true);
        m_btnInvitation.gameObject.SetActive(true);

        // Sound defaults to on when the key is absent, and any stored value other than 1 means
        // off.
        if (PlayerPrefs.HasKey("music_active"))
        {
            if (1 == PlayerPrefs.GetInt("music_active"))
            {
                m_bOpenSound = true;
            }
            else
            {
                m_bOpenSound = false;
            }
        }
        else
        {
            m_bOpenSound = true;
        }

        m_bRemindStrength2 = true;
        m_bRemindFullPhyStrength = true;
        m_bRemindFullSkillPoint = true;

        // Reads the flag bits and draws every label, so it must follow the text loading above.
        this._OnPlayerSetingUpdate();

        // Paired with the POP_TOWNUI_STATE sent in _Dispose with the same state value.
        Facade.Instance.SendNotification("PUSH_TOWNUI_STATE", TownBaseUI.State.Bar_Menu_DisableTask);
	}
    /// <summary>
    /// Server bits are inverted: a set bit means off. Bit values 1, 2 and 4 map to Strength1, Shop1
    /// and PVP, so flag 5 turns Strength1 and PVP off and Shop1 on. A player update overwrites
    /// unsaved toggles of these three.
    /// </summary>
    private void _OnPlayerSetingUpdate()
    {
        var flag = PlayerManager.me.jpushFlag;
        //体力推送开关
        m_bRemindStrength1 = this._GetBitValue(1, flag);
        //vip礼包推送开关
        m_bRemindShop1 = this._GetBitValue(2, flag);
        //争霸赛推送开关
        m_bRemindPVP = this._GetBitValue(3, flag);
        this.UpdateInformation();
    }

	protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(m_btnClose).onClick -= this._OnClose;
        Pool.GetComponent<UIEventListener>(m_btnSound).onClick -= this._OnClickSound;
        Pool.GetComponent<UIEventListener>(m_btnInvitation).onClick -= this._OnClickInvitation;
        Pool.GetComponent<UIEventListener>(m_btnStrength1).onClick -= this._OnClickStrength1;
        Pool.GetComponent<UIEventListener>(m_btnStrength2).onClick -= this._OnClickStrength2;
        Pool.GetComponent<UIEventListener>(m_btnShop1).onClick -= this._OnClickShop;
        Pool.GetComponent<UIEventListener>(m_btnPVP).onClick -= this._OnClickPVP;
        Pool.GetComponent<UIEventListener>(m_btnFullPhyStrength).onClick -= this._OnClickFullPhyStrength;
        Pool.GetComponent<UIEventListener>(m_btnFullSkillPoint).onClick -= this._OnClickFullSkillPoint;
        Pool.GetComponent<UIEventListener>(m_btnExchange).onClick -= this._OnClickExchange;
        EventManager.RemoveListener<System.Action>(PlayerManager.instance, "UPDATE_PLAYER", _OnPlayerSetingUpdate);
        Facade.Instance.SendNotification("POP_TOWNUI_STATE", TownBaseUI.State.Bar_Menu_DisableTask);
    }

    private void _OnClickSound(GameObject go)
    {
        m_bOpenSound = !m_bOpenSound;
        this.UpdateInformation();
    }

    private void _OnClickInvitation(GameObject go)
    {
        Facade.Instance.SendNotification("SHOW_INVITATION_CODE");
    }

    private void _OnClickExchange(GameObject go)
    {
        Facade.Instance.SendNotification("SHOW_EXCHANGE_CODE");
    }

    private void _OnClickStrength1(GameObject go)
    {
        m_bRemindStrength1 = !m_bRemindStrength1;
        this.UpdateInformation();
    }

    private void _OnClickStrength2(GameObject go)
    {
        m_bRemindStrength2 = !m_bRemindStrength2;
        this.UpdateInformation();
    }

    private void _OnClickFullSkillPoint(GameObject go)
    {
        m_bRemindFullSkillPoint = !m_bRemindFullSkillPoint;
        this.UpdateInformation();
    }

    private void _OnClickFullPhyStrength(GameObject go)
    {
        m_bRemindFullPhyStrength = !m_bRemindFullPhyStrength;
        this.UpdateInformation();
    }

    private void _OnClickShop(GameObject go)
    {
        m_bRemindShop1 = !m_bRemindShop1;
        this.UpdateInformation();
    }

    private void _OnClickPVP(GameObject go)
    {
        m_bRemindPVP = !m_bRemindPVP;
        this.UpdateInformation();
    }

    /// <summary>
    /// Sound drives music and effects together, while the reminder fields only change label text.
    /// </summary>
    public void UpdateInformation()
	{
        if (m_bOpenSound)
        {
            m_spSound.spriteName = SOUND_OPEN;
            Audio.musicActive = true;
            Audio.sfxActive = true;
            m_labSound.text = _soundOpen;
        }
        else
        {
            m_spSound.spriteName = SOUND_COLSE;
            Audio.musicActive = false;
            Audio.sfxActive = false;
            m_labSound.text = _soundClose;
        }

        m_labStrength1.text = m_bRemindStrength1 ? _open : _close;

        if (m_bRemindStrength2)
        {
            m_labStrength2.text = _open;
        }
        else
        {
            m_labStrength2.text = _close;
        }

        m_labShop1.text = m_bRemindShop1 ? _open : _close;
        m_labPVP.text = m_bRemindPVP ? _open : _close;
        m_labFullPhyStrength.text = m_bRemindFullPhyStrength ? _open : _close;

        if (m_bRemindFullSkillPoint)
        {
            m_labFullSkillPoint.text = _open;
        }
        else
        {
            m_labFullSkillPoint.text = _close;
        }
	}
    /// <summary>
    /// Pos is 1-based and the result is true when that bit is clear; Pos 3 tests mask 4, so Num 6
    /// gives false.
    /// </summary>
    private bool _GetBitValue(int Pos, int Num)
    {
        int iBit = 0x0001 << (Pos - 1);
        return 0 == (iBit & Num);
    }
    /// <summary>
    /// Inverse of _GetBitValue over the same three bits: a bit is set for each reminder that is
    /// off, so only Shop1 off gives 2. The result is at most 7, so the byte cast keeps every bit.
    /// </summary>
    private byte _GetJpushFlag()
    {
        int m_byJpushFlag = 0;
        if (!m_bRemindStrength1)
        {
            m_byJpushFlag |= 1;
        }

        if (!m_bRemindShop1)
        {
            m_byJpushFlag |= 1 << 1; 
        }

        if (!m_bRemindPVP)
        { 
            m_byJpushFlag |= 1 << 2;
        }

        return (byte)m_byJpushFlag;
    }
    /// <summary>
    /// 关闭事件
    /// </summary>
    /// <param name="go"></param>
	private void _OnClose(GameObject go)
	{
        //判断是否与原始值不同，不同则发送消息
        byte flag = this._GetJpushFlag();

        // Closing without changing those bits sends nothing; otherwise the packed byte goes out in
        // a SetJpushFlagUp message.
        if (flag != PlayerManager.me.jpushFlag)
        {
            ProtocolManager.instance.SendMessage(13105, new NetProtocol.SetJpushFlagUp { flag = flag});
        }

        // The panel is hidden whether or not a flag message was sent.
        Facade.Instance.SendNotification("HIDE_SYSTEM_SETING");
    }
}
