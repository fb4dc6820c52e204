/*
 * Fills a hero portrait widget with a level label, an icon sprite, a centred row of star sprites
 * and a frame sprite chosen by grade. The UpdateContent overloads each set a different subset of
 * these. Only the HeroDynamicData overload stores data, and the optional click handler passes that
 * data to an enemy detail panel taken from Pool. Awake records the star row's starting x, and
 * every star update uses it as the centre anchor.
 */
using UnityEngine;

public class HeroPhoto : Repeater
{
    public UISprite imgFrame;
    public UILabel txtLevel;
    public Phalanx phxStar;
    public UISprite imgPhoto;
    private int _orgPhxStarX;

    public bool canClick;
    private HeroDynamicData _heroData;
    void Awake()
    {
        if (phxStar != null)
        {
            // Read once here, so that repeated updates recentre the stars from the same origin
            // instead of from the previous shifted position.
            _orgPhxStarX = (int)phxStar.transform.localPosition.x;
        }
    }

    protected override void _Init()
    {
        // The handler is added only when canClick is set. _Dispose removes it under the same
        // check, so canClick should not change between the two calls.
        if (canClick)
        {
            Pool.GetComponent<UIEventListener>(this.gameObject).onClick += _OnEnemyItemClick;
        }
    }

    protected override void _Dispose()
    {
        if (canClick)
        {
            Pool.GetComponent<UIEventListener>(this.gameObject).onClick -= _OnEnemyItemClick;
        }
        base._Dispose();
    }

    private void _OnEnemyItemClick(GameObject go)
    {
        // _heroData is set only by UpdateContent(HeroDynamicData); the other overloads leave it
        // unchanged.
        Pool.Get("GUI_EnemyDetailedInfoPanel", Scene.Instance.uiLayer2D, null).GetComponent<EnemyDetailedInfoItem>().UpdateEnemyDetailedInfoItem(_heroData);
    }

    public void UpdateContent(HeroData hero)
    {
        UpdateContent(hero.dynamicData.level, hero.dynamicData.star, hero.dynamicData.grade, hero.icon);
    }

    public void UpdateContent(int level, int star, int grade, string icon)
    {
        txtLevel.text = level.ToString();
        imgPhoto.spriteName = icon;
        phxStar.Reset(1, star, star);
        Vector3 pos = phxStar.transform.localPosition;
        // Moves the row left by half the gaps between stars so the row stays centred. For example,
        // with spacing 30 and 3 stars, x moves back by 30.
        pos.x = _orgPhxStarX - phxStar.spacing * (star - 1) / 2;
        phxStar.transform.localPosition = pos;
        // The grade is zero-padded to two digits, so grade 5 selects frame sprite "BG05".
        imgFrame.spriteName = "BG" + grade.ToString().PadLeft(2, '0');
    }

    public void UpdateContent(int star, int grade, string icon)
    {
        imgPhoto.spriteName = icon;
        phxStar.Reset(1, star, star);
        Vector3 pos = phxStar.transform.localPosition;
        pos.x = _orgPhxStarX - phxStar.spacing * (star - 1) / 2;
        phxStar.transform.localPosition = pos;
        imgFrame.spriteName = "BG" + grade.ToString().PadLeft(2, '0');
    }

    public void UpdateContent(string icon)
    {
        imgPhoto.spriteName = icon;
    }

    public void UpdateContent(HeroDynamicData enemy)
    {
        _heroData = enemy;
        imgFrame.spriteName = "BG" + enemy.grade.ToString().PadLeft(2, '0');
        imgPhoto.spriteName = HeroManager.instance.GetAllHeroByPetid(enemy.tplID).icon.ToString();
        phxStar.Reset(1, enemy.star, enemy.star);
        Vector3 pos = phxStar.transform.localPosition;
        pos.x = _orgPhxStarX - phxStar.spacing * (enemy.star - 1) / 2;
        phxStar.transform.localPosition = pos;
    }
}
