/*
 * Base panel for a battle level's detail view. Subclasses call UpdateLevelPanel with a turn, which
 * fills in the name, the description, the stamina cost, the deduplicated item and diamond rewards
 * and the list of non-boss enemies. The boss is shown live through the shared
 * BattleAniamtionCamera, whose render texture is placed on imgHero. Click handlers are attached in
 * _Init and detached in _Dispose, and the fight and close handlers and FightDelegate are empty
 * virtual hooks. OnDestroy disposes and hides the shared animation camera.
 */
using UnityEngine;
using JZWLEngine.Managers;
using System.Collections.Generic;
using System.Linq;
using System;

public class BaseBattleLevelPanel : Panel
{
    public UILabel txtLevelName;
    public UILabel txtLevelDes;
    public Phalanx rewardPhalanx;
    public Phalanx enemyPhalanx;
    public UIButton btnFight;
    public UIButton btnClose;
    public UITexture imgHero;
    public UILabel txtPhyNeed;

    /// <summary>
    /// Turn last passed to UpdateLevelPanel, kept protected so subclasses can use it.
    /// </summary>
    protected Config.BookTurn _bookTurn;

    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(this.btnFight).onClick += this._OnFightClick;
        Pool.GetComponent<UIEventListener>(this.btnClose).onClick += this._OnCloseClick;
        Pool.GetComponent<UIEventListener>(this.imgHero).onClick += this._OnHeroClick;
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(this.btnFight).onClick -= this._OnFightClick;
        Pool.GetComponent<UIEventListener>(this.btnClose).onClick -= this._OnCloseClick;
        Pool.GetComponent<UIEventListener>(this.imgHero).onClick -= this._OnHeroClick;
        this.imgHero = null;
    }

    /// <summary>
    /// The collider is turned off so repeated taps cannot restart the animation;
    /// PlayRandAnimation's return value is used as the delay in seconds before
    /// _SetAnimationClickEnable turns it back on.
    /// </summary>
    void _OnHeroClick(GameObject go)
    {
        imgHero.collider.enabled = false;
        Invoke("_SetAnimationClickEnable", BattleAniamtionCamera.battleInstance.PlayRandAnimation());
    }
	
    void _SetAnimationClickEnable()
    {
        imgHero.collider.enabled = true;
    }

    /// <summary>
    /// Empty hooks wired to the buttons in _Init; subclasses override them to react to close and
    /// fight clicks.
    /// </summary>
    protected virtual void _OnCloseClick(GameObject go)
    {

    }
    protected virtual void _OnFightClick(GameObject go)
    {

    }

	protected virtual void FightDelegate()
    {
        
    }
	
    public virtual void UpdateLevelPanel(Config.BookTurn bookturn, float scale = 0)
    {
        _bookTurn = bookturn;
        //需要取得bookTurn的配置但是不取它里面显示的战斗过程
        List<TurnReward> itemRewards = new List<TurnReward>();
        // Only Diamond and Item rewards are listed, and only the first reward for each itemId is
        // kept, so two entries with itemId 5 (even one Diamond and one Item) show a single icon.
        for (int i = 0; i < _bookTurn.turn.itemRewards.Count; i++)
        {
            if (_bookTurn.turn.itemRewards[i].itemType == TurnReward.Type.Diamond || _bookTurn.turn.itemRewards[i].itemType == TurnReward.Type.Item)
            {
                if (itemRewards.Exists(item => item.itemId == _bookTurn.turn.itemRewards[i].itemId) == false)
                {
                    itemRewards.Add(_bookTurn.turn.itemRewards[i]);
                }
            }
        }
        txtPhyNeed.text = _bookTurn.turn.vit.ToString();
        int rewards = itemRewards.Count;
        // The reward grid is rebuilt with one slot per kept reward, and each slot's ImageIcon is
        // then filled in the same order.
        rewardPhalanx.Reset(1, rewards, rewards);
        rewardPhalanx.SpecialArrange();

        for (int i = 0; i < rewards; i++)
        {
            rewardPhalanx.Get<ImageIcon>(i).UpdateContent(itemRewards[i].itemId);
        }
        txtLevelName.text = _bookTurn.turn.sname.ToString();
        txtLevelDes.text = _bookTurn.turn.desc.ToString();

        // Enemies are copied out of order2 first, so removing the boss below leaves the turn's own
        // list untouched.
        List<HeroDynamicData> heroData = new List<HeroDynamicData>();
        for (int i = 0; i < _bookTurn.turn.order2.Count; i++)
        {
            heroData.Add(_bookTurn.turn.order2[i]);
        }
        heroData.RemoveAll(item => item.isBoss == true);
        // The boss is taken from order2 itself; the code relies on an isBoss entry existing, since
        // its tplID is read below.
        HeroDynamicData boss = _bookTurn.turn.order2.Find(item => item.isBoss);
        // The animation camera may have been hidden by an earlier OnDestroy, so it is reactivated
        // before the boss model is created.
        if (!BattleAniamtionCamera.battleInstance.gameObject.activeSelf)
        {
            BattleAniamtionCamera.battleInstance.gameObject.SetActive(true);
        }
        BattleAniamtionCamera.battleInstance.CreateAnimationHero(boss.tplID);
        imgHero.mainTexture = BattleAniamtionCamera.battleInstance.heroCamera.camera.targetTexture;
        enemyPhalanx.Reset(1, heroData.Count, heroData.Count);
        enemyPhalanx.SpecialArrange();
        for (int i = 0; i < heroData.Count; i++)
        {
            enemyPhalanx.items[i].GetComponent<HeroPhoto>().UpdateContent(heroData[i]);
        }
    }

    /// <summary>
    /// Tears down the shared animation camera that UpdateLevelPanel activated; the null checks
    /// cover a camera that is already gone.
    /// </summary>
    protected override void OnDestroy()
    {
        if (BattleAniamtionCamera.battleInstance != null)
        {
            BattleAniamtionCamera.battleInstance.Dispose();
            if (BattleAniamtionCamera.battleInstance.gameObject != null)
            {
                BattleAniamtionCamera.battleInstance.gameObject.SetActive(false);
            }
        }        
        base.OnDestroy();
    }
}
