/*
 * Shows a hero head icon: setting lotteryHeroId looks up that goods entry and puts its icon on
 * spriteHead.
 */
using UnityEngine;
using JZWLEngine.Managers;
/// <summary>
/// 抽奖英雄
/// </summary>
public class LotteryHero : MonoBehaviour {

    public UISprite spriteHead; //头像
    public UISprite spriteBorder;   //边框
    public int _lottryHeroId;//物品ID

	void Start () {
	}
    public int lotteryHeroId 
    {//设置抽奖物品ID
        get 
        {
            return _lottryHeroId;
        }
        set
        {
            _lottryHeroId = value;
            //根据ID从表中取出物品的图片名字，并交给显示

            GoodsEntity entity = ItemManager.instance.GetGoodsEntity(_lottryHeroId);
            spriteHead.spriteName = entity.icon;
        }
    }

}
