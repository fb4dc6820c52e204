/*
 * Shows the result screen after a hero gains a star, comparing the strength, intelligence and
 * agility growth rates of the previous star with the current one. The growth tables are indexed by
 * starIndex, so the caller must pass a hero whose starIndex is at least 1. Growth values are kept
 * as tenths and divided by 10 for display. Closing the panel also stops the first audio speaker if
 * it is still playing.
 */
using UnityEngine;
using JZWLEngine.Managers;

public class EvolutionSuccessPanel : Panel
{
    public UILabel txtPreStrengthGrow;
    public UILabel txtPreIntelligenceGrow;
    public UILabel txtPreAgilityGrow;
    public UILabel txtCurrentStrengthGrow;
    public UILabel txtCurrentIntelligenceGrow;
    public UILabel txtCurrentAgilityGrow;
    public UILabel txtStrengthChange;
    public UILabel txtIntelligenceChange;
    public UILabel txtAgilityChange;
    public UIButton btnClose;
    public HeroPhoto perHeroInfo;
    public HeroPhoto currentHeroInfo;

    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(btnClose).onClick += _OnMaskClick;
		JZLog.Log("_Init");
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(btnClose).onClick -= _OnMaskClick;
    }

    private void _OnMaskClick(GameObject go)
    {
        ToClosePanel();
		// Stops any sound still playing on speaker1 when the panel is closed.
		if(Audio.Instance.speaker1.isPlaying)
		{
			Audio.Instance.speaker1.Stop();
		}
    }

    public void UpdateEvolutionSuccessPanel(HeroData heroData)
    {
        // The portraits differ only in stars: the left one shows star - 1, the right one the
        // current star.
        perHeroInfo.UpdateContent(heroData.dynamicData.level, heroData.dynamicData.star - 1, heroData.dynamicData.grade, heroData.icon);
        currentHeroInfo.UpdateContent(heroData.dynamicData.level, heroData.dynamicData.star, heroData.dynamicData.grade, heroData.icon);

        // Growth is stored as an integer in tenths, so a table value of 25 is shown as 2.5.
        txtPreStrengthGrow.text = (heroData.strengthGrowup[heroData.dynamicData.starIndex - 1] / 10.0f).ToString();
        txtPreIntelligenceGrow.text = (heroData.intelligenceGrowup[heroData.dynamicData.starIndex - 1] / 10.0f).ToString();
        txtPreAgilityGrow.text = (heroData.agilityGrowup[heroData.dynamicData.starIndex - 1] / 10.0f).ToString();

        txtCurrentStrengthGrow.text = (heroData.strengthGrowup[heroData.dynamicData.starIndex] / 10.0f).ToString();
        txtCurrentIntelligenceGrow.text = (heroData.intelligenceGrowup[heroData.dynamicData.starIndex] / 10.0f).ToString();
        txtCurrentAgilityGrow.text = (heroData.agilityGrowup[heroData.dynamicData.starIndex] / 10.0f).ToString();

        // The gain is the growth difference times the hero's level, in tenths, e.g. growth 20 to
        // 25 at level 30 gives 5 * 30 / 10.0 = 15, shown as "(+15)" after the localized stat name.
        txtStrengthChange.text = "(" + OTManager.Get("Hero_strength") + "+" + (heroData.strengthGrowup[heroData.dynamicData.starIndex] - heroData.strengthGrowup[heroData.dynamicData.starIndex - 1]) * heroData.dynamicData.level / 10.0f + ")";
        txtIntelligenceChange.text = "(" + OTManager.Get("Hero_intelligence") + "+" + (heroData.intelligenceGrowup[heroData.dynamicData.starIndex] - heroData.intelligenceGrowup[heroData.dynamicData.starIndex - 1]) * heroData.dynamicData.level / 10.0f + ")";
        txtAgilityChange.text = "(" + OTManager.Get("Hero_agility") + "+" + (heroData.agilityGrowup[heroData.dynamicData.starIndex] - heroData.agilityGrowup[heroData.dynamicData.starIndex - 1]) * heroData.dynamicData.level / 10.0f + ")";
    }
}
