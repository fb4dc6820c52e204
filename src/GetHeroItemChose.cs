/*
 * Lets one hero card consume the panel's selected item to add experience: a short tap uses one
 * item, and a hold uses one every interval. Init loads the hero's level, experience and cumulative
 * threshold table. Every use runs _AddExpInterval, which checks the level caps and the item count
 * shared through the parent panel, runs _AddExp on copies, and commits them only when it returns
 * true. _AddExp feeds bar fractions to the progress player, whose LevelUpEvent advances a
 * displayed level that is kept apart from the real one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using JZWLEngine;
using JZWLEngine.Managers;

public class GetHeroItemChose : MonoBehaviour
{
    public UILabel name;
    public UISprite imgItem;
    public UILabel levelLabel;
    public GameObject bg;
    public UISprite selectionSprite;
    public UILabel expFullTips;
    public GameObject parent;
    public UISprite propSprite;
    public UISprite sliderForegroundSprite;

    public GameObject levelUpEffect;
    public UILabel usedNumLabel;

	/// <summary>
	/// A release sooner than this counts as a tap, and a longer hold starts repeated use.
	/// </summary>
	public float longPressDelay;

	public float delay;

	public float interval;

    public ProgressAnimationPlayer player;

    public Vector3 effectsPos1;
    public Vector3 effectsPos2;

    private int _index;
    public int index { get { return _index; } set { _index = value; } }

    private float _maxExp = 10;

	private UIScrollView _scrollView;

    private HeroData _heroData;

    private HeroChosePanel _parent;

    private float _exp; //当前经验
    private int _level;  //当前等级
    private List<int> _expList;  //升级所需经验列表
    private float _px; //显示经验

    /// <summary>
    /// Items used on this card; the setter also rewrites the label, which direct writes to
    /// _thisUsedNum skip.
    /// </summary>
    private int _thisUsedNum;

    private int thisUsedNum
    {
        set
        {
            _thisUsedNum = value;
            usedNumLabel.text = "×" + _thisUsedNum;
        }
        get { return _thisUsedNum; }
    }

    private Vector3 _startsInitPosition;

    private bool _isRunning;
    private bool _isDraged;

    private bool _isPressed;

    /// <summary>
    /// Time of the last press, reset to 0 on release.
    /// </summary>
    private float _time;

    public Phalanx stars;

    ItemGoods _usingItem;

    private string _maxLevelNotice;
    private string _heroLevelMoreThanPlayerLevel;
    private string _expFullNotice;

    void Awake()
    {
        _maxLevelNotice = OTManager.Get("Hero_max_level_notice");
        _heroLevelMoreThanPlayerLevel = OTManager.Get("Hero_hero_level_limit");
        _expFullNotice = OTManager.Get("Hero_full_exp_notice");
        _startsInitPosition = stars.transform.localPosition;

        thisUsedNum = 0;

        usedNumLabel.gameObject.SetActive(false);

        levelUpEffect.SetActive(false);
        UIEventListener eventListener = Pool.GetComponent<UIEventListener>(bg);
        this._scrollView = parent.GetComponent<UIScrollView>();
        eventListener.onPress += _OnPress;

        eventListener.onDrag += _OnDrag;
	}

    /// <summary>
    /// One item use, shared by taps and holds; each refusal shows a hint and clears _isPressed so
    /// that a hold stops repeating.
    /// </summary>
    private void _AddExpInterval()
    {
        if (_scrollView.isDragging == true)
        {
            _isPressed = false;
            return;
        }
        if (_level >= _expList.Count)
        {
            Hint.Show(_maxLevelNotice);
            _isPressed = false;
            return;
        }
        if (_level == PlayerManager.instance.GetPlayerLevelUpData(PlayerManager.me.playerLevel).hero_max_lv && _exp >= _maxExp)
        {
            Hint.Show(_heroLevelMoreThanPlayerLevel);

            _isPressed = false;
            return;
        }
        if (_level > PlayerManager.instance.GetPlayerLevelUpData(PlayerManager.me.playerLevel).hero_max_lv)
        {
            Hint.Show(_heroLevelMoreThanPlayerLevel);

            _isPressed = false;
            return;
        }

        // _GetUsedNum returns the panel-wide total, so the owned count caps all cards together:
        // with 5 owned and 5 used anywhere in the panel, this card refuses.
        if (_usingItem == null || _GetUsedNum(_heroData.tplID) >= ItemManager.instance.GetGoods(_parent.usingItemId).num)
        {
            Hint.Show(OTManager.Get("goods_had_used", ItemManager.instance.GetGoodsEntity(_parent.usingItemId).goods_name));
            _isPressed = false;
            return;
        }

        // Works on copies so that a refused step leaves the card's state untouched.
        float tmpExp = _exp;
        float tmpMaxExp = _maxExp;
        int tmpLevel = _level;
        float tmpPx = _px;
        bool flag = _AddExp(_GetExp(_usingItem.goodsId), ref tmpExp, ref tmpMaxExp, ref tmpLevel, ref tmpPx);
        if (flag)
        {
            _exp = tmpExp;
            _maxExp = tmpMaxExp;
            _level = tmpLevel;
            _px = tmpPx;
            Audio.PlayClip("FinishTask");
            // Turning the effect off and then on replays it even if it is still active from the
            // last use.
            levelUpEffect.SetActive(false);
            levelUpEffect.SetActive(true);
            _AddUsedNum(_heroData.tplID);
        }
    }

    void _OnDrag(GameObject go, Vector2 g)
    {
        _isDraged = true;
    }

    void _OnPress(GameObject go, bool state)
    {
        // While not pressed, events within 0.5 s of the last press time are dropped, such as a
        // release that arrives after a guard cleared _isPressed during the hold.
        if (_isPressed == false && (Time.realtimeSinceStartup - _time) < 0.5f)
        {
            return;
        }

        _usingItem = ItemManager.instance.GetGoods(_parent.usingItemId);

        _isPressed = state;
        if (state)
        {
            _time = Time.realtimeSinceStartup;
            StartCoroutine(_ExpUp());
        }
        else
        {
            // A short release with no drag is a tap: one use, then the count label shows and hides
            // after delay.
            if (Time.realtimeSinceStartup - _time < longPressDelay && _isDraged == false)
            {
                _AddExpInterval();

                if (_thisUsedNum > 0)
                {
                    usedNumLabel.gameObject.SetActive(true);
                    StartCoroutine(disappearUsedNumLabel());
                }

                _time = 0;
                _isDraged = false;
            }
            else
            {
                _isDraged = false;
                _time = 0;
            }
        }
    }

    /// <summary>
    /// A second start while one is running ends at once; after longPressDelay it uses the item
    /// every interval while the press holds and the scroll view is not dragging.
    /// </summary>
    IEnumerator _ExpUp()
    {
        if (_isRunning == false)
        {
            _isRunning = true;
            yield return new WaitForSeconds(longPressDelay);
            // A tap has already released before the wait ends, so only a real hold schedules the
            // hide here.
            bool isPressedBefore = _isPressed;
            while (_isPressed && !_scrollView.isDragging)
            {
                _AddExpInterval();
                if (_thisUsedNum > 0)
                {
                    usedNumLabel.gameObject.SetActive(true);
                }
                yield return new WaitForSeconds(interval);
            }

            _isRunning = false;
            if (isPressedBefore)
            {
                StartCoroutine(disappearUsedNumLabel());
            }
        }
    }

    private IEnumerator disappearUsedNumLabel()
    {
        yield return new WaitForSeconds(delay);
        usedNumLabel.gameObject.SetActive(false);
    }

    /// <summary>
    /// Must run before any press, because the guards read _parent and _expList; a null hero only
    /// resets the stars and the count, keeping the previous hero's data.
    /// </summary>
    public void Init(HeroChosePanel parent, HeroData heroData)
    {
       
        stars.transform.localPosition = _startsInitPosition;
        _thisUsedNum = 0;

        if (heroData == null)
        {
            return;
        }

        levelUpEffect.SetActive(false);

        _heroData = heroData;
        stars.Reset(1, _heroData.dynamicData.star, _heroData.dynamicData.star);
        int x = stars.template.GetComponent<UISprite>().width;
        Vector3 po = stars.transform.localPosition;
        // Centres the stars by shifting them left by half their extra width, in integer math: 3
        // stars of width 30 move 30, and 2 of width 25 move 12.
        stars.transform.localPosition = new Vector3(po.x - (_heroData.dynamicData.star - 1) * x / 2, po.y, po.z);
        string s = string.Empty;
        // Grades 2-3, 4-6 and 7 up each get an NGUI colour tag and a "+n" counted from the band
        // start: grade 8 gives "+1", grade 4 gives none, and grades below 2 get nothing.
        if (heroData.dynamicData.grade >= 7)
        {
            s = "[db35ff]" + (heroData.dynamicData.grade - 7 == 0 ? string.Empty : "+" + (heroData.dynamicData.grade - 7).ToString());
        }
        else if (heroData.dynamicData.grade >= 4)
        {
            s = "[00fcff]" + (heroData.dynamicData.grade - 4 == 0 ? string.Empty : "+" + (heroData.dynamicData.grade - 4).ToString());
        }
        else if (heroData.dynamicData.grade >= 2)
        {
            s = "[00ff00]" + (heroData.dynamicData.grade - 2 == 0 ? string.Empty : "+" + (heroData.dynamicData.grade - 2).ToString());
        }
        else
        {
            s = string.Empty;
        }
        this.name.text = string.Format("[b8fffe]{0}[-]{1}", heroData.name, s);
        string str = string.Empty;
        switch (_heroData.type)
        {
            case Hero.Type.Agility:
                str = "Agility";
                break;
            case Hero.Type.Intelligence:
                str = "Intelligence";
                break;
            case Hero.Type.Strength:
                str = "Strength";
                break;
            default:
                break;
        }
        propSprite.spriteName = str;

        _parent = parent;
        _expList = heroData.experienceLevel;

        _exp = heroData.dynamicData.exp;
        _level = heroData.dynamicData.level;
        // Levels are 1-based indexes into the cumulative table.
        _maxExp = _expList[_level - 1];

        imgItem.spriteName = heroData.icon;
        selectionSprite.spriteName = "BG" + heroData.dynamicData.grade.ToString().PadLeft(2, '0');

        //更新一次数据  使满级英雄的经验条更新
        _AddExp(0, ref _exp, ref _maxExp, ref _level, ref _px, false);

        _showLevel = _level;
        _showExp = (int)_exp;
        _showMaxExp = (int)_maxExp;

        // The handler is removed before it is added, so calling Init again on the same card keeps
        // it subscribed once.
        player.LevelUpEvent -= new ProgressAnimationPlayer.LevelUpHandler(_LevelUpHandle);
        player.LevelUpEvent += new ProgressAnimationPlayer.LevelUpHandler(_LevelUpHandle);

        _ShowExp();
    }

    private int _showLevel;
    private int _showExp;
    private int _showMaxExp;
    private bool _ifLevelUp;

    private void _ShowExp()
    {
        levelLabel.text = _showLevel.ToString();
        if (_showLevel >= _expList.Count)
        {
            expFullTips.gameObject.SetActive(true);
            expFullTips.text = _expFullNotice;
            sliderForegroundSprite.color = HeroManager.instance.fullExpColor;
        }
        else
        {
            expFullTips.gameObject.SetActive(false);
            sliderForegroundSprite.color = HeroManager.instance.notFullExpColor;
        }
    }

    /// <summary>
    /// Handles the player's LevelUpEvent: if _ifLevelUp is false it only sets it; otherwise it
    /// raises the displayed level and floats a message 210 units right of the icon, in uiLayer2D
    /// space.
    /// </summary>
    private void _LevelUpHandle()
    {
        if (_ifLevelUp)
        {
            _showLevel++;
            _showMaxExp = _expList[_showLevel - 1];
            _ShowExp();

            JZLog.Log(imgItem.transform.localPosition + " , " + imgItem.transform.position);

            Vector3 resultPos = Scene.Instance.uiLayer2D.InverseTransformPoint(imgItem.transform.position);
            ShowControl.Show(OTManager.Get("goods_has_leveled_up"), new Vector3
            {
                x = resultPos.x + 210,
                y = resultPos.y,
				z = resultPos.z
            }, 1, false, Color.green, true, 1.3f);
        }
        else
        {
            _ifLevelUp = true;
            return;
        }
    }

    /// <summary>
    /// The ref parameters shadow the fields of the same names, so callers can pass copies. Each
    /// level crossed plays a full bar, then the final fraction is played; before every play
    /// _ifLevelUp records whether the bar was below full. Returns false only when the level is past
    /// the table's end.
    /// </summary>
    private bool _AddExp(int addExp, ref float _exp, ref float _maxExp, ref int _level, ref float px, bool ifShowAlert = true)
    {
        _exp += addExp;

        // Strict comparison: experience equal to the threshold stays on the level with a full bar.
        while (_exp > _maxExp)  //有附加经验
        {
            // At the table's last level, extra experience resets to 0 and the bar shows full.
            if (_level == _expList.Count)   //最高级则直接充满
            {
                addExp = 0;
                _exp = 0;
                px = 1;

                _ifLevelUp = sliderForegroundSprite.fillAmount < 1f;
                player.AddAndPlay(px, ifShowAlert);

                return true;
            }
            else if (_level > _expList.Count)
            {
                if (ifShowAlert)
                {
                    Hint.Show(_maxLevelNotice);
                }
                _isPressed = false;
                return false;
            }
            // At the player's cap, experience is clamped to the threshold, so px is 1.
            if (_level >= PlayerManager.instance.GetPlayerLevelUpData(PlayerManager.me.playerLevel).hero_max_lv)
            {
                if (ifShowAlert)
                {
                    Hint.Show(_heroLevelMoreThanPlayerLevel);
                }
                _exp = _maxExp;
                px = Mathf.Max(1, _exp / _maxExp);

                _ifLevelUp = sliderForegroundSprite.fillAmount < 1f;
                player.AddAndPlay(px, ifShowAlert);
                _isPressed = false;
                return true;
            }
            px = 1;

            _maxExp = _expList[_level++];

            _ifLevelUp = sliderForegroundSprite.fillAmount < 1f;
            player.AddAndPlay(px, ifShowAlert);
        }
        // Example: table [100, 250, 450], level 1, exp 90, add 200: the loop passes 100 and 250
        // and ends at level 3 with 290, giving 40 of 200, so px is 0.2.
        float maxThisLevelExp = _level == 1 ? _expList[_level - 1] : _expList[_level - 1] - _expList[_level - 2];
        float thisLevelExp = _level == 1 ? _exp : _exp - _expList[_level - 2];
        px = Mathf.Min(1, thisLevelExp / maxThisLevelExp);

        _ifLevelUp = sliderForegroundSprite.fillAmount < 1f;
        player.AddAndPlay(px, ifShowAlert);
        return true;
    }

    private int _GetUsedNum(int id)
    {
        return _parent.usedNum;
    }

    private void _AddUsedNum(int id)
    {
        _AddUsedNum(id, 1);
    }

    /// <summary>
    /// A missing template key starts at 0; the card count goes through its setter so the label
    /// updates.
    /// </summary>
    private void _AddUsedNum(int id, int num)
    {
        if (_parent.usedDict.ContainsKey(id))
        {
            _parent.usedDict[id] += num;
        }
        else
        {
            _parent.usedDict.Add(id, new int());
            _parent.usedDict[id] += num;
        }

        _parent.usedNum += num;

        thisUsedNum += num;
    }

    /// <summary>
    /// Each item adds its goods entity's event_value.
    /// </summary>
    private int _GetExp(int id)
    {
        return ItemManager.instance.GetGoodsEntity(id).event_value;
    }

    private void OnDestroy()
    {
        Pool.GetComponent<UIEventListener>(bg).onPress -= _OnPress;
    }
}
