/*
 * Popup panel that fills an icon, grade frame, level, description, name and boss marker from one
 * HeroDynamicData, and closes when its Mask is clicked.
 */
using UnityEngine;

public class EnemyDetailedInfoItem : Panel
{
    public UISprite pngEnemyIcon;
    public UISprite pngEnemyGrade;

    public UILabel txtEnemyLevel;
    public UILabel txtEnemyDes;
    public UILabel txtName;

    public GameObject goIsBoss;

    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(Mask).onClick += _OnMaskClick;
    }

    protected override void _Dispose()
    {
        // The listener is removed only when Mask still exists.
        if(Mask != null)
        {
            Pool.GetComponent<UIEventListener>(Mask).onClick -= _OnMaskClick;
        }
    }

    void _OnMaskClick(GameObject go)
    {
        ToClosePanel();
    }

    //赋值方法
    public void UpdateEnemyDetailedInfoItem(HeroDynamicData _heroData)
    {
        ///设置对于Icon
        pngEnemyIcon.spriteName = HeroManager.instance.GetAllHeroByPetid(_heroData.tplID).icon.ToString();
        ///设置宠物品级
        pngEnemyGrade.spriteName = "BG" + _heroData.grade.ToString().PadLeft(2, '0');
        ///宠物等级
        txtEnemyLevel.text = "LV." + _heroData.level.ToString();
        ///怪物描述
        txtEnemyDes.text = HeroManager.instance.GetAllHeroByPetid(_heroData.tplID).desc;
        ///名字
        txtName.text = HeroManager.instance.GetAllHeroByPetid(_heroData.tplID).name;
        ///怪物boss标示
        goIsBoss.SetActive(_heroData.isBoss);
    }
}
