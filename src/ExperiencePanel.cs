/*
 * Shows one hero's level and experience bar, and lets the player spend three kinds of stacked
 * goods on that hero. Each tap or hold adds the item's event_value to the hero's experience.
 * UpdateExprience loads the hero and its header art, then _Init reads the experience table, fills
 * the item slots and hooks the press and close listeners. Presses go through _OnPress and _ExpUp
 * into _AddExpInterval, which tries _AddExp on copies of the level state and keeps the result only
 * on success. Counts of spent items build up in sum and are sent out only when the close button is
 * clicked.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Patterns;
using JZWLEngine.Managers;
using NetProtocol;

public class ExperiencePanel : Panel {
	/// <summary>
	/// Item counts shown on each slot label, indexed like id; the panel lowers them itself as items
	/// are spent.
	/// </summary>
	private List<int> sumtext = new List<int> { 0, 0, 0 };
    public UILabel sum_text;
	private int power;
	private int maxPower = 100;
	private float _maxWidth;
	private bool displayDealing = false;
	private bool _isRunning;
	private int _oldLV;
	private int _left;
	private int _right;
	
	/// <summary>
    /// 当前经验
    /// </summary>
    public UISprite _powSlider; 
    public List<GameObject> goods;
    private HeroData data;
    public UILabel name;
    public UILabel level;
    public UILabel expFull;
    public UISprite icon;
    public UISprite heroKind;
    public UISprite select;
    public UIButton close;
		
	public Phalanx stars;
    public List<UISprite> icons;
    public List<UISprite> bgicons;
	
	public float longPressDelay = .5f;
	public float interval = .1f;
	public GameObject specialEffects;
	
	public ProgressAnimationPlayer progressPlayer;
	
	public UISprite sliderForegroundSprite;
	
    public HeroProxy proxy
    {
        get { return Facade.Instance.RetrieveProxy(HeroProxy.NAME) as HeroProxy; }
    }
	
	protected override void _PreStart()
    {
		level.text = string.Empty;
	}
	
	private List<ItemGoods> list;
    /// <summary>
    /// Goods ids for the three slots; goods, icons and bgicons are read with the same index, so
    /// none may have more entries than this list.
    /// </summary>
    List<int> id = new List<int> { 71, 72, 73 };
    string fullExpNotice;

    Vector3 pos;

    /// <summary>
    /// Number of items spent per slot since the panel opened; OnClickgClose reports every nonzero
    /// entry.
    /// </summary>
    List<int> sum = new List<int> { 0, 0, 0 };

	private bool State;

	protected override void _Init()
    {
		// _Init reads data, so UpdateExprience must have loaded a hero before this runs.
		_expList = data.experienceLevel;
		
		_level = data.dynamicData.level;
		
		// Zero experience with alerts off, so any overflow loop and the bar update run without
		// hints, before power and maxPower are reloaded from the hero below.
		_AddExp(0, ref power, ref maxPower, ref _level, ref _px, false);

		power = data.dynamicData.exp;
		// maxPower is the table entry for the current level (level 3 reads index 2) and is
		// compared with the hero's total exp in _AddExp.
		maxPower = _expList[_level - 1];
		
		fullExpNotice = OTManager.Get("Hero_full_exp_notice");
		
        for (int i = 0; i < goods.Count; i++)
        {
			// Slots with stock show their count; empty slots are greyed and show 0, which later
			// stops _AddExpInterval through its label check.
			if(ItemManager.instance.GetGoodsNum(id[i]) > 0)
			{
				sumtext[i] = (int)(ItemManager.instance.GetGoods(id[i]).num);
				goods[i].GetComponentInChildren<UILabel>().text = sumtext[i].ToString();
			}
			else
			{
                goods[i].GetComponentInChildren<UISprite>().color = new Color(0.4f, 0.4f, 0.4f);
                goods[i].GetComponentInChildren<UILabel>().text = "0";
            }
                      
            icons[i].spriteName = ItemManager.instance.GetGoodsEntity(id[i]).icon;
            bgicons[i].spriteName = "BG01";
            bgicons[i].color = ItemManager.instance.GetEquipColor(ItemManager.instance.GetGoodsEntity(id[i]).quality);
			
			// All slots share one press handler; _AddExpInterval finds the slot by looking up the
			// pressed object in goods.
			Pool.GetComponent<UIEventListener>(goods[i]).onPress += _OnPress;
            
        }
		
		Pool.GetComponent<UIEventListener>(close).onClick += OnClickgClose;
		
		// _oldLV is the level shown in the label and trails _level: it only advances when the
		// progress player reports a level-up.
		_oldLV = data.dynamicData.level;
		
		level.text = data.dynamicData.level.ToString();
		
		progressPlayer.LevelUpEvent += _LevelUpHandle;
		
		if (_level >= _expList.Count)
		{
			expFull.gameObject.SetActive(true);
			expFull.text = fullExpNotice;
			
			_powSlider.color = HeroManager.instance.fullExpColor;
		}
		else
		{
			expFull.gameObject.SetActive(false);
			
			_powSlider.color = HeroManager.instance.notFullExpColor;
		}
				
		pos = level.transform.localPosition;
		
		_ShowProgress(_level, power, false);
		
		specialEffects.SetActive(false);
    }
	
	private bool _isPressed;
	
	private float _time;
	
	/// <summary>
	/// An event that arrives while not pressed, within 0.5 s of _time, is dropped. A press stamps
	/// _time and starts the hold routine. A release before longPressDelay counts as a tap and adds
	/// one item; the hold routine then finds _isPressed false after its delay and adds nothing.
	/// Every release clears _time.
	/// </summary>
	void _OnPress(GameObject go, bool state)
	{
		if(!_isPressed && (Time.realtimeSinceStartup - _time) < 0.5f)
		{
			return;
		}
		
		_isPressed = state;
		
		if(state)
		{
			_time = Time.realtimeSinceStartup;
			
			StartCoroutine(_ExpUp(go));
		}
		else
		{
			if(Time.realtimeSinceStartup - _time < longPressDelay)
			{
				_AddExpInterval(go);
				_time = 0f;
			}
			else
			{
				_time = 0f;
			}
		}
	}
	
	IEnumerator _ExpUp(GameObject go)
	{
		// _isRunning keeps a second press from starting another loop while one is still waiting or
		// repeating.
		if(!_isRunning)
		{
			_isRunning = true;
			
			// After the hold delay, one item is added every interval seconds until release, or
			// until _AddExpInterval clears _isPressed; with the defaults the first add comes at
			// 0.5 s, then about ten per second.
			yield return new WaitForSeconds(longPressDelay);
						
			while(_isPressed)
			{
				_AddExpInterval(go);
				
				yield return new WaitForSeconds(interval);
			}
				
			_isRunning = false;
		}
	}
	
	void _AddExpInterval(GameObject go)
	{
		var index = goods.FindIndex(btn=>btn.gameObject == go);

        UILabel label = go.GetComponentInChildren<UILabel>();

	    // The guards run in this order: last table level, player-level hero cap with a full bar,
	    // level above the cap, then an empty slot. Each shows a hint and clears _isPressed to stop
	    // a running hold.
	    if (_level >= _expList.Count)
	    {
	        Hint.Show(OTManager.Get("Hero_max_level_notice"));
	        _isPressed = false;
	        return;
	    }

	    if (_level == PlayerManager.instance.GetPlayerLevelUpData(PlayerManager.me.playerLevel).hero_max_lv && power >= maxPower)
	    {
	        Hint.Show(OTManager.Get("Hero_hero_level_limit"));
	        _isPressed = false;
	        return;
	    }

        if (_level > PlayerManager.instance.GetPlayerLevelUpData(PlayerManager.me.playerLevel).hero_max_lv)
	    {
			Hint.Show(OTManager.Get("Hero_hero_level_limit"));
			_isPressed = false;
			return;
		}
		
		// The slot label, not ItemManager, is the stock checked here, since spent items are only
		// reported on close.
		if(int.Parse(label.text) <= 0)
        {
			Hint.Show(OTManager.Get("Hero_no_expence_potion"));
			go.GetComponentInChildren<UISprite>().color = new Color(0.4f, 0.4f, 0.4f);
			_isPressed = false;
			return;
		}
		
		// _AddExp works on copies, so an add it refuses (returning false past the table end)
		// leaves the panel's level state unchanged.
		int tempPower = this.power;
		int tempMaxPower = this.maxPower;
		int tempExperienceLevel = this._level;
		float tempPX = this._px;
		bool tag = _AddExp(ItemManager.instance.GetGoodsEntity(id[index]).event_value, ref tempPower, ref tempMaxPower, ref tempExperienceLevel, ref tempPX);
		if(tag)
		{
			this.power = tempPower;
			this.maxPower = tempMaxPower;
			this._level = tempExperienceLevel;
			this._px = tempPX;
		
			// Only a successful add spends an item: sum counts it for the close report and the
			// label drops by one.
			sum[index]++;
			label.text = (--sumtext[index]).ToString();
		}
	}
	
	List<int> _expList;
	int _level;
	float _px;
	
	/// <summary>
	/// Adds addExp to the running total _exp and loops while it exceeds _maxExp. At the last table
	/// level it zeroes _exp, plays a full bar and stops. Past the table it refuses. At the player's
	/// hero cap it pins _exp to _maxExp. Otherwise it plays a full bar, takes the next table entry
	/// as _maxExp and raises _level. Example: table {100, 250, 450}, level 1, exp 90, add 30 gives
	/// 120 &gt; 100, so level 2 with max 250, and the bar shows (120-100)/150.
	/// </summary>
	private bool _AddExp(int addExp, ref int _exp, ref int _maxExp, ref int _level, ref float px, bool ifShowAlert = true)
	{
		_exp += addExp;
		
		while (_exp > _maxExp)
		{
			if (_level == _expList.Count)
			{
				addExp = 0;
				_exp = 0;
				
				px = 1f;
	
				// _ifLevelUp records whether the bar was short of full before this fill;
				// _LevelUpHandle uses it to decide whether the coming level-up event counts.
				_ifLevelUp = sliderForegroundSprite.fillAmount < 1f;
				
				progressPlayer.AddAndPlay(px, ifShowAlert);
				
				return true;
			}
			else if(_level > _expList.Count)
			{
				if(ifShowAlert)
				{
					Hint.Show(OTManager.Get("Hero_hero_level_limit"));
				}
				
				_isPressed = false;
				
				return false;
			}
			
			if (_level == PlayerManager.instance.GetPlayerLevelUpData(PlayerManager.me.playerLevel).hero_max_lv)
			{
				if(ifShowAlert)
				{
					Hint.Show(OTManager.Get("Hero_hero_level_limit"));
				}
				
				_exp = _maxExp;
				
				px = Mathf.Max(1, _exp / _maxExp);
				
				_ifLevelUp = sliderForegroundSprite.fillAmount < 1f;
				
				progressPlayer.AddAndPlay(px, ifShowAlert);
				
				_isPressed = false;
				
				return true;
			}
			
			px = 1f;
			
			_maxExp = _expList [_level++];
			
			_ifLevelUp = sliderForegroundSprite.fillAmount < 1f;
			
			_ifLevelUp = sliderForegroundSprite.fillAmount < 1f;
				
			progressPlayer.AddAndPlay(px, ifShowAlert);
		}
		
		_ShowProgress(_level, _exp, ifShowAlert);
		
		return true;
	}
	
	/// <summary>
	/// Turns a cumulative total into the fraction of the current level. With {100, 250, 450}, level
	/// 2 and power 175: span 250-100 = 150, achieved 75, fraction 0.5. Level 1 uses the first entry
	/// as the span and power as it stands.
	/// </summary>
	void _ShowProgress(int _level, int power, bool ifShowAlert)
	{
		float upperLimit = _level == 1 ? _expList[_level - 1] : _expList[_level - 1] - _expList[_level - 2];

		float achieved = _level == 1 ? power : power - _expList[_level - 2];

		var schale = achieved/upperLimit;
		
		progressPlayer.AddAndPlay(schale, ifShowAlert);
    }
	
	bool _ifLevelUp = false;
	
	/// <summary>
	/// Called by progressPlayer on each level-up. When the flag is set it advances the shown level,
	/// refreshes the full notice, replays the effect and floats the level-up text. When the flag is
	/// clear it only sets the flag, so that event is not counted.
	/// </summary>
	void _LevelUpHandle()
	{
		if(_ifLevelUp)
		{
			_oldLV++;
			
			_ShowExp();
			
			level.text = _oldLV.ToString();
			
			Audio.PlayClip("FinishTask");
			
			// Turning the effect off before on restarts it even if it is still active from an
			// earlier level-up.
			specialEffects.SetActive(false);
			
			specialEffects.SetActive(true);
			
			ShowControl.Show(OTManager.Get("goods_has_leveled_up"), new Vector3(pos.x + 102.68f, pos.y + 122.25f, 0), 1, false, Color.green, true, 1.3f);
		}
		else
		{
			_ifLevelUp = true;
		}
	}
	
	void _ShowExp()
	{
		// Past the table end the shown level is clamped back to the table length and the full
		// notice is shown.
		if (_oldLV > _expList.Count)
		{
			expFull.gameObject.SetActive(true);
			expFull.text = fullExpNotice;
			
			_powSlider.color = HeroManager.instance.fullExpColor;
			
			_oldLV = _expList.Count;
		}
		else
		{
			expFull.gameObject.SetActive(false);
			
			_powSlider.color = HeroManager.instance.notFullExpColor;
		}
	}

    public void UpdateExprience(int id)
    {    	
        data = HeroManager.instance.GetHeroByPetid(id);

        if (data != null)
        {
        	string grade = string.Empty;
			
			// Grade tiers start at 2, 4 and 7, each with its own colour tag and a +n suffix for
			// grades above the tier start. Grade 5 gives the tier-4 tag plus "+1"; grades below 2
			// get nothing.
			if(data.dynamicData.grade >= 7)
			{
				grade = "[db35ff]" + (data.dynamicData.grade - 7 == 0 ? string.Empty : "+" + (data.dynamicData.grade-7).ToString());
			}
			else if(data.dynamicData.grade >= 4)
			{
				grade = "[00fcff]" + (data.dynamicData.grade - 4 == 0 ? string.Empty : "+" + (data.dynamicData.grade-4).ToString());
			}
			else if(data.dynamicData.grade >= 2)
			{
				grade = "[00ff00]" + (data.dynamicData.grade - 2 == 0 ? string.Empty : "+" +  (data.dynamicData.grade-2).ToString());
			}
			else
			{
				grade = string.Empty;
			}
			
			name.text = string.Format("{0}{1}", data.name, grade);
            icon.spriteName = data.icon;
            level.text = data.dynamicData.level.ToString();
            switch (data.type)
            {
                case Hero.Type.Agility:
                    heroKind.spriteName = "Agility";
                    break;
                case Hero.Type.Intelligence:
                    heroKind.spriteName = "Intelligence";
                    break;
                case Hero.Type.Strength:
                    heroKind.spriteName = "Strength";
                    break;
            }
            // The frame sprite name pads the grade to two digits, so grade 3 selects BG03.
            select.spriteName = "BG" + data.dynamicData.grade.ToString().PadLeft(2, '0');

            // power and maxPower here are relative to the current level; at level 1 power is the
            // raw exp and maxPower the first entry. _Init later replaces power with the hero's
            // total exp.
            power = data.dynamicData.level == 1 ? 0 : data.dynamicData.exp - data.experienceLevel[data.dynamicData.level - 2];
			
			_left = power;
			
            maxPower = data.experienceLevel[data.dynamicData.level - 1] -  (data.dynamicData.level == 1 ? 0 : data.experienceLevel[data.dynamicData.level - 2]);
			
			stars.Reset(1, data.dynamicData.star, data.dynamicData.star);
			
			Vector3 origin = stars.transform.localPosition;
			
			// Stars are centred by moving the row left by half of (star-1) item widths; 3 stars of
			// width 40 shift it 40 units left.
			int itemWidth = stars.template.GetComponent<UISprite>().width;
						
			stars.transform.localPosition = new Vector3(origin.x - (data.dynamicData.star-1) * itemWidth / 2
			                                            , origin.y
			                                            , origin.z);
        }
    }

    void OnClickgClose(GameObject go)
    {
        // Each slot with spent items sends one use_goods notification carrying the hero template
        // id, the goods id and the count, before the hide notification.
        for (int i = 0; i < sum.Count; i++)
        {
            if (sum[i] > 0)
                Facade.Instance.SendNotification("use_goods", new int[] { data.tplID, id[i], sum[i] });
        }
        Facade.Instance.SendNotification("HIDE_HERO_UPEXPERIENCE_PANEL");
		
		Audio.PlayClickClose();
    }

    protected override void _Dispose()
    {
        list = null;

        // Unhooks the same press and close handlers that _Init attached.
        goods.ForEach(e => Pool.GetComponent<UIEventListener>(e).onPress -= _OnPress);

        Pool.GetComponent<UIEventListener>(close).onClick -= OnClickgClose;
    }
    
    /// <summary>
    /// Ratio of power to maxPower, held at 1 once power reaches maxPower; 30 of 120 plays 0.25.
    /// </summary>
    void UpdateDisplay(float power, float maxPower, bool isAnimation = true)
    {
    	float px;
    	
    	if(power < maxPower)
    	{
    		px = power / maxPower;
    	}
    	else
    	{
    		px = 1;
    	}
    	
        if (data.dynamicData.level == 80)
        {
            sum_text.text = string.Format(fullExpNotice);
            px = 1;
        }
		
		JZLog.Log("px:" + px);
		
		progressPlayer.AddAndPlay(px, isAnimation);
    }
}
