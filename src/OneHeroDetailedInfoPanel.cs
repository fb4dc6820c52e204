/*
 * Fills the text of the hero description and attribute panel. Three growth lines come first, then
 * one line for each attribute whose hero value plus equipment value is above zero. Bonuses from
 * equipment and skills are appended after the base value. The attribute label's height is grown
 * one font line per printed row, and the label is placed just below its title.
 */
using UnityEngine;
using JZWLEngine.Managers;

public class OneHeroDetailedInfoPanel : Panel 
{
    public UILabel heroIntroduce;
    public UILabel heroPropertise;
    public UILabel heroPropertyTitle;
    private const string COLORRED = "[FF0000]";
    private const string COLORGREEN = "[00FF00]";
    private const string COLOREND = "[-]";
    /// <summary>
    /// Restarts the slide and fade tweens each time the panel is set up.
    /// </summary>
    protected override void _Init()
    {
        GetComponent<TweenPosition>().ResetToBeginning();
        GetComponent<TweenPosition>().PlayForward();
        GetComponent<TweenAlpha>().ResetToBeginning();
        GetComponent<TweenAlpha>().PlayForward();
    }

    protected override void _Dispose()
    {
    }

    public void UpdateOneHeroDetailedInfo<T>(T heroData) where T : HeroData
    {
        // The height starts at one line and then grows by one font size for each row added.
        heroPropertise.height = heroPropertise.fontSize;
        heroPropertise.text = string.Empty;
        heroIntroduce.text = heroData.desc;
        // Growth values are indexed by the hero's star index and shown divided by ten; a stored
        // 125 shows as 12.5.
        heroPropertise.text += COLORRED + OTManager.Get("Hero_strength_growup") + "：" + COLOREND + (heroData.strengthGrowup[heroData.dynamicData.starIndex] / 10f).ToString() +"\n";
        heroPropertise.text += COLORRED + OTManager.Get("Hero_intelligence_growup") + "：" + COLOREND + (heroData.intelligenceGrowup[heroData.dynamicData.starIndex] / 10f ).ToString()+"\n";
        heroPropertise.text += COLORRED + OTManager.Get("Hero_agility_growup") + "：" + COLOREND + (heroData.agilityGrowup[heroData.dynamicData.starIndex] / 10f).ToString()+"\n";
        // Adds three lines for the three growth rows.
        heroPropertise.height += heroPropertise.fontSize*3;
        // Keeps the label 31.4 units below the title's y position.
        heroPropertise.transform.localPosition = new Vector3(heroPropertise.transform.localPosition.x, heroPropertyTitle.transform.localPosition.y - 31.4f, 
            heroPropertise.transform.localPosition.z);
        var heroAllPropertyData = HeroManager.instance.GetHeroAllPropertyData(heroData);
        foreach (var propertyKey in heroAllPropertyData.Keys)
        {
            // Attributes whose hero and equipment values add to zero or less are left out and add
            // no height.
            if (heroAllPropertyData[propertyKey].heroProperty + heroAllPropertyData[propertyKey].equipsProperty > 0)
            {
                // Keys 20 and 18 are shown with a percent sign; all others are shown as plain
                // numbers.
                if (propertyKey == 20 || propertyKey == 18)
                {
                    if (heroAllPropertyData[propertyKey].equipsProperty > 0 || heroAllPropertyData[propertyKey].skillProperty>0)
                    {
                        heroPropertise.text += heroAllPropertyData[propertyKey].heroPropertyName + ": " + heroAllPropertyData[propertyKey].heroProperty + "%  + " +
                                               COLORGREEN + (heroAllPropertyData[propertyKey].equipsProperty + heroAllPropertyData[propertyKey].skillProperty) + "%" + COLOREND + "\n";
                    }
                    else
                        heroPropertise.text += heroAllPropertyData[propertyKey].heroPropertyName + ": " + heroAllPropertyData[propertyKey].heroProperty + "%\n";
                }
                else
                {
                    if (heroAllPropertyData[propertyKey].equipsProperty > 0 || heroAllPropertyData[propertyKey].skillProperty>0)
                    {
                        heroPropertise.text += heroAllPropertyData[propertyKey].heroPropertyName + ": " + heroAllPropertyData[propertyKey].heroProperty + " + " +
                                               COLORGREEN + (heroAllPropertyData[propertyKey].equipsProperty + heroAllPropertyData[propertyKey].skillProperty) + COLOREND + "\n";
                    }
                    else
                        heroPropertise.text += heroAllPropertyData[propertyKey].heroPropertyName + ": " + heroAllPropertyData[propertyKey].heroProperty + "\n";
                }
                // One extra font line for each attribute row printed.
                heroPropertise.height += heroPropertise.fontSize;
            }
        }
   }
        
}
