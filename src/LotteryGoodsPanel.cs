/*
 * Presents the result of a lottery draw. On init it spawns a box effect chosen by lottery id,
 * tweens it into place, and after three seconds lays out a grid of won items from
 * LotteryGoodsDownManager. A coroutine then reveals the items with staggered delays. At each hero
 * it shows the get-hero and animation panels and waits until
 * LotteryGoodsDownManager.ShowNewHeroPanel turns false. Afterwards buttons and titles appear,
 * tutorials may be requested, and share text is built for new heroes. m_ObjBox is shared by all
 * these steps and follows this component's enabled state.
 */
using UnityEngine;
using PureMVC.Patterns;
using System.Collections;
using NetProtocol;
using Spine.Unity;
using System.Collections.Generic;
using JZWLEngine.Managers;

public class LotteryGoodsPanel : Panel
{
    const string GOLDICON = "goldicon";
    const string DIAMONDICON = "Diamond_Single";
    /// <summary>
    /// A goods type equal to this value marks a hero.
    /// </summary>
    const int HERO_TYPE = 6;    //验证为英雄类型
    /// <summary>
    /// Up to this many items fit in one row; larger draws are split into two rows.
    /// </summary>
    const int MAX_COL_NUM = 5;  //每一行的最多数量

    /// <summary>
    /// Target local position and scale for the box tweens; the durations are in seconds.
    /// </summary>
    public UnityEngine.Vector3 vec3BoxPosition = new Vector3(0, 250, 0);
    public UnityEngine.Vector3 vec3BoxScale = new Vector3(0.7f, 0.7f, 0.7f);
    public float fBoxMoveDurationTime = 1;
    public float fBoxScaleDurationTime = 1;

    public PhalanxBox m_GoodsBox;   //存放物品
    /// <summary>
    /// Grid centre and per-cell spacing; layout shifts the start by half the grid's extent.
    /// </summary>
    public Vector2 m_Vec2InitPosition;
    public Vector2 m_Vec2Spacing;
    public UIButton m_btnEnter;
    public UIButton m_btnAgain;
    public UILabel Againtext;
    public UISprite m_spCostIcon;
    public UILabel m_labCostNum;
    public UISprite m_backGround;
    public int m_iLotteryGoodsId;
    /// <summary>
    /// Pooled box effect, created in _Init and recycled in _Dispose.
    /// </summary>
    GameObject m_ObjBox = null;
    public GameObject m_objAllButton;
    /// <summary>
    /// Running delay handed to each item's rotation so reveals are staggered; it resets to zero
    /// after every hero.
    /// </summary>
    float m_fShowDelayTime = 0;
    List<LotteryGoodsItem> m_ItemList;
    List<lotteryItem> DownGoodsList;
    List<GoodsEntity> m_ItemGoods;
    List<HeroData> m_NewHeroList;
 
    /// <summary>
    /// Shows the box effect again when the pooled panel is re-enabled.
    /// </summary>
    protected void OnEnable()
    {
        base.OnEnable();
        if (m_ObjBox != null) 
        {
            m_ObjBox.SetActive(true);
        }
    }

    protected override void _Init()
    {
        //开箱播放的特效
        int lotteryId = LotteryGoodsDownManager.Instance.LotteryId;
        // Lottery ids 1 and 2 use the bronze effect; any other id uses gold.
        string strBoxPath = (lotteryId == 1 || lotteryId == 2) 
                            ? "FX_Lottery_bronze"
                            : "FX_Lottery_gold";
        m_ObjBox = Pool.Get(strBoxPath, Scene.Instance.uiLayer2D);
        TweenPosition.Begin(m_ObjBox, fBoxMoveDurationTime, vec3BoxPosition);
        TweenScale.Begin(m_ObjBox, fBoxScaleDurationTime, vec3BoxScale);
        SkeletonAnimation anim = m_ObjBox.GetComponentInChildren<SkeletonAnimation>();
        // Restarts the Spine animation each time the panel is set up.
        anim.Reset();

        // The background covers the maximum size plus the base Panel's mask offset.
        Vector2 maxSize = _GetMaxSize() + _maskOffset;
        m_backGround.width = (int)maxSize.x;
        m_backGround.height = (int)maxSize.y;
        // These handlers are removed again in _Dispose, so reusing the panel from the pool does
        // not stack duplicate handlers.
        Pool.GetComponent<UIEventListener>(m_btnEnter).onClick += _OnClickEnter;
        Pool.GetComponent<UIEventListener>(m_btnAgain).onClick += _OnClickAgain;
        // The buttons stay hidden until _DelayShowAllButton runs at the end of the reveal.
        m_objAllButton.SetActive(false);
        m_fShowDelayTime = 0.0f;
        StartCoroutine(Show());
    }

    System.Collections.IEnumerator Show()
    {
        // The fixed three-second wait lets the box animation play before the items are laid out.
        yield return new WaitForSeconds(3f);
        _UpdateLotteryGoods();
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(m_btnEnter).onClick -= _OnClickEnter;
        Pool.GetComponent<UIEventListener>(m_btnAgain).onClick -= _OnClickAgain;
        // Empties the grid so a reused panel starts with no cells.
        m_GoodsBox.Reset(0, 0, 0);
        Pool.Recycle(m_ObjBox);
    }

    void _OnClickAgain(GameObject go)
    {
        LotteryGoods lotteryGoods = LotteryGoodsManager.Instance.GetLotteryInforByID(m_iLotteryGoodsId);
        if (null == lotteryGoods)
        {
            JZLog.LogError( "No find the lottery goods by ID : " + m_iLotteryGoodsId );
        }
        // Cost type 1 is checked against coins and type 5 against diamonds. Other types skip the
        // check and send the purchase directly.
        switch (lotteryGoods.Lottery_CostType)
        {
            case 1:
                if (PlayerManager.me.playerCoin < lotteryGoods.Lottery_CostNum)
                {
                    var prop = Pool.Get("GUI_Alert", Scene.Instance.uiLayer2D);
                    Alert prop22 = prop.GetComponent<Alert>();
                    prop22.ShowMoneyNotEnough(string.Empty);

                    return;
                }
                break;
            case 5:
                if (PlayerManager.me.playerDiamond < lotteryGoods.Lottery_CostNum)
                {
                    var prop = Pool.Get("GUI_Alert", Scene.Instance.uiLayer2D);
                    Alert prop22 = prop.GetComponent<Alert>();
                    prop22.ShowDiamondNotEnough(string.Empty);
                    return;
                }
                break;
            default:
                break;
        }
        // The mediator recycles this panel and forwards the id as BUY_LOTTERY_GOODS.
        Facade.Instance.SendNotification(LotteryNotes.BUY_LOTTERY_GOODS_AGAIN, m_iLotteryGoodsId);
    }

    void _OnClickEnter(GameObject go)
    {
        Audio.PlayClip("Close");
        Facade.Instance.SendNotification(LotteryNotes.HIDE_LOTTERYGOODS);
    }

    public void _UpdateLotteryGoods()
    {
        // Reads the latest draw, which LotteryProxy stores in LotteryGoodsDownManager on a
        // successful purchase.
        DownGoodsList = LotteryGoodsDownManager.Instance.DownGoodsList;
        m_iLotteryGoodsId = LotteryGoodsDownManager.Instance.LotteryId;

        int MaxItemNum = DownGoodsList.Count;
        
        // Ten or more items use the ten-draw text on the again button; fewer use the single-draw
        // text.
        if (MaxItemNum >= 10)
        {
            Againtext.text = OTManager.Get("lottery_time_ten_count");
        }
        else
        {
            Againtext.text = OTManager.Get("lottery_time_one_count");
        }

        //保存抽奖得到的物品信息
        m_ItemGoods = new List<GoodsEntity>();
        // Entities are cached in draw order, so index i matches DownGoodsList[i] and grid cell i.
        for (int i = 0; i < MaxItemNum; i++)
        {
            GoodsEntity entity = ItemManager.instance.GetGoodsEntity(DownGoodsList[i].goodid);
            m_ItemGoods.Add(entity);
        }

        LotteryGoods lotteryGoods = LotteryGoodsManager.Instance.GetLotteryGoodsById(m_iLotteryGoodsId);
        if (null == lotteryGoods)
        {
            JZLog.LogError("The Lottery Goods is null");
        }
        switch (lotteryGoods.Lottery_CostType)
        {
            case 1:
                m_spCostIcon.spriteName = GOLDICON;
                break;
            case 5:
                m_spCostIcon.spriteName = DIAMONDICON;
                break;
            default:
                break;
        }
        m_labCostNum.text = lotteryGoods.Lottery_CostNum.ToString();


        // For example, 10 items give colNum (10+1)/2 = 5 and rowNum (10-1)/5+1 = 2. 7 items give 4
        // columns and 2 rows. 3 items give 3 columns and 1 row.
        int colNum; //每行数量
        if (MaxItemNum > MAX_COL_NUM)
        {
            colNum = (MaxItemNum + 1) / 2;
        }
        else
        {
            colNum = MaxItemNum;
        }
        int rowNum = (MaxItemNum - 1) / 5 + 1;
        // Centres the grid: with 5 columns and an x spacing of 100, the first column sits 200 left
        // of m_Vec2InitPosition.
        float fOffsetX = (colNum - 1) / 2.0f * m_Vec2Spacing.x;
        float fOffsetY = (rowNum - 1) / 2.0f * m_Vec2Spacing.y;
        m_GoodsBox.Reset(rowNum, colNum, MaxItemNum);
        Vector2 tempInitPos = m_Vec2InitPosition;
        tempInitPos.x -= fOffsetX;
        tempInitPos.y -= fOffsetY;
        m_GoodsBox.ResetPosition(tempInitPos, m_Vec2Spacing);
        // Cells start hidden and _ShowLotteryGoods switches them on one at a time.
        for (int i = 0; i < MaxItemNum; ++i)
        {
            m_GoodsBox.items[i].SetActive(false);
        }

        // Stopping by name before restarting keeps two reveal loops from running over the same
        // cells. A string StopCoroutine only stops coroutines that were started by name.
        StopCoroutine("_ShowLotteryGoods");
        StartCoroutine("_ShowLotteryGoods");
    }

    IEnumerator _ShowLotteryGoods()
    {
        // Waits one frame after layout before touching the cells.
        yield return null;

        int MaxItemNum = DownGoodsList.Count;
        m_fShowDelayTime = 0.0f;
        m_ItemList = new List<LotteryGoodsItem>();
        m_NewHeroList = new List<HeroData>();
        for (int i = 0; i < MaxItemNum; ++i)
        {
            //先将图标全部初始化为游戏物品
            m_GoodsBox.items[i].SetActive(true);
            LotteryGoodsItem temp = m_GoodsBox.items[i].GetComponentInChildren<LotteryGoodsItem>();
            temp.ItemData = DownGoodsList[i];
            m_ItemList.Add(temp);
            // Non-hero items fly out from the box after the current delay, with their titles
            // hidden until the end.
            if (HERO_TYPE != m_ItemGoods[i].type)
            {
                temp.m_LotteryRotationScript.enabled = true;
                temp.m_LotteryRotationScript.Init(m_ObjBox.transform.localPosition, m_fShowDelayTime);
                temp.ShowHeroToStone = false;
                temp.ShowDetail(false);
            }
            else //英雄格子的处理
            {
                // A hero already owned is converted to soul stones; the stone count comes from the
                // star level of its birth soul stone.
                if (LotteryGoodsDownManager.Instance.IsInOldTeam(m_ItemGoods[i].subtype))//旧英雄处理。。。
                {
                    HeroData heroData = HeroManager.instance.GetAllHeroByPetid(m_ItemGoods[i].subtype);
                    int starLevel = HeroManager.instance.GetStarLevelByBirthSoulStone(heroData.birthSoulStone);
                    int stoneNum = HeroToStoneManager.Instance.GetStoneNumByStarLevel(starLevel);
                    // A value of -1 is logged as an error.
                    if (-1 == stoneNum)
                    {
                        JZLog.LogError("Get the stone num is error !!!");
                    }
                    temp.SetHeroToStone(OTManager.Get("lottery_change_to_soulstone", stoneNum.ToString()));
                    temp.ShowHeroToStone = true;

                    // Set before _ShowHero so that its wait loop holds until the animation panel
                    // clears the flag.
                    LotteryGoodsDownManager.Instance.ShowNewHeroPanel = true;

                    temp.m_LotteryRotationScript.enabled = true;
                    temp.m_LotteryRotationScript.Init(m_ObjBox.transform.localPosition, m_fShowDelayTime);

                    temp.ShowDetail(false);
                    // Waits out this item's flight delay, then blocks the loop until the hero
                    // panels close; the delay then restarts from zero.
                    yield return new WaitForSeconds(m_fShowDelayTime);
                    yield return StartCoroutine(_ShowHero(false, heroData.tplID, starLevel, stoneNum));
                    m_fShowDelayTime = 0.0f;
                }
                else
                {
                    // Records the hero in oldHeroTeam before showing it as a new hero.
                    LotteryGoodsDownManager.Instance.oldHeroTeam.Add(m_ItemGoods[i].subtype);
                    LotteryGoodsDownManager.Instance.ShowNewHeroPanel = true;
                    temp.m_LotteryRotationScript.enabled = true;
                    temp.m_LotteryRotationScript.Init(m_ObjBox.transform.localPosition, m_fShowDelayTime);

                    temp.ShowDetail(false);
                    yield return new WaitForSeconds(m_fShowDelayTime);
                    yield return StartCoroutine(_ShowHero(true, m_ItemGoods[i].subtype, 0, 0));
                    m_fShowDelayTime = 0.0f;
                    
                }
            }
            // Each item adds 0.15 s, so items after a reset start at 0, 0.15, 0.30 s and so on.
            m_fShowDelayTime += 0.15f;
        }
        // Adds half a second before the buttons appear.
        m_fShowDelayTime += 0.5f;
        StartCoroutine(_DelayShowAllButton());
    }

    IEnumerator _ShowHero(bool isNewHero, int heroTplId, int starLevel, int stoneNum)
    {
        // Hides the box while the hero panels are on screen.
        m_ObjBox.SetActive(false);
        HeroData heroData = HeroManager.instance.GetAllHeroByPetid(heroTplId);
        string info = string.Empty;
        // Old heroes get two lines with the star level and stone count. New heroes get text only
        // when IsGuideHero is false, and only those are added to m_NewHeroList.
        if (!isNewHero)
        {
            info += OTManager.Get("lottery_get_single_old_hero", heroData.name);
            info += "\n";
            info += OTManager.Get("lottery_hero_star_to_soul_stone", starLevel.ToString(), stoneNum.ToString());
        }
        else 
        {
            if (false == LotteryGoodsDownManager.Instance.IsGuideHero(heroData.tplID)) 
	    	{
                info+= OTManager.Get("lottery_get_single_new_hero", heroData.name);
                m_NewHeroList.Add(heroData);
	    	}
        }

        // The panels open once the hero is loaded. The chain ends when the animation panel's
        // callback clears ShowNewHeroPanel.
        VersionHelper.instance.LoadHero(heroTplId, 
            delegate () 
            {
                GameObject getHero = Pool.Get("GUI_GetNewHeroPanel", Scene.Instance.uiLayer2D);
                GetNewHeroPanel getHeroPanel = getHero.GetComponent<GetNewHeroPanel>();
                getHeroPanel.UpdateGetNewHeroPanel(heroTplId, info, delegate()
                {
                    GameObject newHeroAnimationPanel = Pool.Get("GUI_NewHeroAnimationPanel", Scene.Instance.uiLayer2D);
                    NewHeroAnimationPanel animationPanel = newHeroAnimationPanel.GetComponent<NewHeroAnimationPanel>();
                    animationPanel.SetHeroInfo(heroTplId, delegate()
                    {
                        LotteryGoodsDownManager.Instance.ShowNewHeroPanel = false;
                    });
                });
            });

        // Polls every 0.2 s, so the reveal loop resumes only after that flag is cleared.
        while (LotteryGoodsDownManager.Instance.ShowNewHeroPanel)
        {
            yield return new WaitForSeconds(0.2f);
        }
        m_ObjBox.SetActive(true);
        yield return null;

    }

    IEnumerator _DelayShowAllButton() 
    {
        yield return new WaitForSeconds(m_fShowDelayTime);

        // Requests at most one tutorial: Lottery_1 first, and Lottery_2 only once Lottery_1 has
        // been passed.
        if (!GuideModule.IsToturialPassed(ToturialType.Lottery_1))
        {
            Facade.Instance.SendNotification("SHOW_TOTURIAL", new object[] { ToturialType.Lottery_1, 3 });
        }
        else if (!GuideModule.IsToturialPassed(ToturialType.Lottery_2))
        {
            Facade.Instance.SendNotification("SHOW_TOTURIAL", new object[] { ToturialType.Lottery_2, 3 });
        }

        m_objAllButton.SetActive(true);
        foreach (var it in m_ItemList) 
        {
            it.ShowDetail(true);
        }
        
        // A single new hero uses share_single_hero. With several, every hero but the last is
        // joined with "、" into heroName1 and the last goes into heroName2; for example, A, B, C
        // gives "A、B", "C" and a count of 3.
        if(m_NewHeroList.Count > 0)
        {
	    	int newHeroNum = m_NewHeroList.Count;
	        string shareContent = string.Empty;
	        if(newHeroNum <= 1)
	        {
                shareContent = OTManager.Get("share_single_hero", m_NewHeroList[0].name);
	        }
	        else
	        {
	        	string heroName1=string.Empty,heroName2 = string.Empty;
	        	for (int i = 0; i < newHeroNum; i++) 
	        	{
	        		if(i == newHeroNum -1){
	        			heroName2 = m_NewHeroList[i].name;
	        			break;
	        		}
	        		else
                    {
                        if (i != 0)
                        {
                            heroName1 += "、";
                        }
                        heroName1 += m_NewHeroList[i].name;
	        		}	
	        	}

                shareContent = OTManager.Get("share_more_hero", heroName1, heroName2, newHeroNum.ToString());
	        }

		    var heroNameList = m_NewHeroList.ConvertAll<string>(delegate(HeroData item){return item.name;});
		    string[] shareHeroNames = heroNameList.ToArray();
		    int index = 0;
		    int maxStart = 0;
		    for (int i = 0; i < m_NewHeroList.Count; i++) 
		    {
		    	if(m_NewHeroList[i].baseStar > maxStart)
		    	{
		    		maxStart = m_NewHeroList[i].baseStar;
		    		index = i;
		    	}
		    }

        }

        
    }

    /// <summary>
    /// Hides the box together with the panel, so it does not stay on the UI layer.
    /// </summary>
    protected void OnDisable() 
    {
        base.OnDisable();
        if (m_ObjBox != null) 
        {
            m_ObjBox.SetActive(false);
        }
    }
}
