/*
 * Shows one of the player's own defense heroes; Awake hides every star and the update turns on as
 * many stars as the hero has.
 */
using System.Collections.Generic;
using UnityEngine;

public class PVPMyDefenseHero : MonoBehaviour
{
    public UISprite pngHeroIcon;
    public List<GameObject> goStar;
    public UILabel txtHeroLevel;
    public UISprite pngHeroGrade;

    void Awake()
    {
        for (int i = 0; i < goStar.Count; i++)
        {
            goStar[i].SetActive(false);
        }
    }

    public void UpdatePVPMyDefenseHero(HeroData heroList)
    {
        if (heroList == null)
        {
            JZLog.Log("heroList == null");
            return;
        }
        pngHeroIcon.spriteName = heroList.icon;

        // The star count must not exceed goStar.Count.
        for (int i = 0; i < heroList.dynamicData.star; i++)
        {
            goStar[i].SetActive(true);
        }
        txtHeroLevel.text = heroList.dynamicData.level.ToString();
        // The grade is padded to two digits: 3 gives "BG03" and 12 gives "BG12".
        pngHeroGrade.spriteName = "BG" + heroList.dynamicData.grade.ToString().PadLeft(2, '0');

    }
}
