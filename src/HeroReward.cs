/*
 * Shows one hero's post-battle reward: portrait, grade frame, level and an experience bar that
 * animates through any levels gained. Awake hides the widget, and UpdateContent reveals it with
 * the static info. UpdateExp then caps the gained exp at what the hero can still take under the
 * player's hero level cap, runs the bar through SmoothSlider and adds the capped exp to the hero's
 * data. It colours the bar as full when the cap or MAX_LEVEL is reached.
 */
using UnityEngine;

public class HeroReward : MonoBehaviour
{
    public const int MAX_LEVEL = 80;

    public UISprite imgPhoto;
    public UILabel txtLv;
    public UISlider barExp;
    public UILabel txtExp;
    public UILabel txtLvup;
    public UISprite imgGrade;
    public UILabel labelExpFull;

    void Awake()
    {
        gameObject.SetActive(false);
    }

    public void UpdateContent(HeroData hero)
    {
        txtLvup.alpha = 0;
        imgPhoto.spriteName = hero.icon;
        imgGrade.spriteName = "BG" + hero.dynamicData.grade.ToString().PadLeft(2, '0');
        gameObject.SetActive(true);
        txtLv.text = hero.dynamicData.level.ToString();
    }

    public void UpdateExp(HeroData hero, int _exp)
    {
        int maxLvLimt = PlayerManager.instance.GetPlayerLevelUpData().hero_max_lv;				//服务器传来的等级上限
        // When the cap is below the table length, the threshold is experienceLevel[cap - 1]. When
        // the cap is at or past the length, the threshold is taken two entries back instead of
        // one.
        int maxExpLimt = hero.experienceLevel[maxLvLimt - (maxLvLimt >= hero.experienceLevel.Count ? 2 : 1)];			//等级上限对应的经验
        int needExp = maxExpLimt - hero.dynamicData.exp;
        // Exp beyond the cap is dropped. For example, needExp 50 with 80 gained gives _exp1 = 50.
        int _exp1 = Mathf.Min(_exp, needExp);

        int lv = hero.dynamicData.level;
        barExp.value = hero.lvupProgress;
        if (lv < hero.experienceLevel.Count)
        {
            // The value is the fraction into the current level plus the number of whole levels
            // gained, so SmoothSlider runs the bar across those levels.
            float progress = _CalcLvupProgress(hero, lv - 1, hero.dynamicData.exp + _exp1);

            Pool.GetComponent<SmoothSlider>(barExp).Do(progress, progress, () =>
            {
                lv++;
                txtLvup.alpha = 1;
                txtLv.text = lv.ToString();
                txtLv.alpha = 1;
            }, true);
        }
        else
        {
            txtLv.alpha = 1;
            txtLv.text = lv.ToString();
            txtLvup.alpha = 0;
        }

        hero.dynamicData.exp += _exp1;

        if (hero.dynamicData.level == MAX_LEVEL)
        {
            barExp.foregroundWidget.color = HeroManager.instance.fullExpColor;
            labelExpFull.gameObject.SetActive(true);
        }
        else if (_exp1 < _exp)
        {
            barExp.foregroundWidget.color = HeroManager.instance.fullExpColor;
            labelExpFull.gameObject.SetActive(true);
        }
        else
        {
            barExp.foregroundWidget.color = HeroManager.instance.notFullExpColor;
            labelExpFull.gameObject.SetActive(false);
        }
        // The shown gain is experienceForShow clamped between 0 and the uncapped _exp.
        txtExp.text = "EXP+" + Mathf.Clamp(hero.experienceForShow, 0, _exp);
    }

    private float _CalcLvupProgress(HeroData hero, int index, int exp)
    {
        float progress = 0;
        int lvUpNum = 0;
        int maxLvLimt = PlayerManager.instance.GetPlayerLevelUpData().hero_max_lv;			//服务器传来的等级上限
        // Steps up the thresholds while exp still reaches them, stopping at the player cap or the
        // last table entry. Each step counts one level gained.
        while (exp >= hero.experienceLevel[index])
        {
            if (index >= maxLvLimt - 1 || index >= hero.experienceLevel.Count - 1)         //判断是否达到升级上限
            {
                break;
            }
            index++;
            lvUpNum++;
        }

        if (index <= 0)
        {
            progress = (float)exp / (float)hero.experienceLevel[index];
        }
        else if (index >= hero.experienceLevel.Count - 1)
        {
            progress = 1;
        }
        else
        {
            // Gives the fraction of the current level's span. For example, thresholds 100 and 250
            // with exp 175 give 0.5.
            progress = Mathf.Min(1, (float)(exp - hero.experienceLevel[index - 1]) / (float)(hero.experienceLevel[index] - hero.experienceLevel[index - 1]));
        }

        return progress + lvUpNum;
    }
}
