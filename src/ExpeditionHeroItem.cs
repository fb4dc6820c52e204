/*
 * Draws one hero card from an EnemyHeroList entry: the icon from HeroManager, a centred row of
 * stars, the level, a grade frame, and either a health bar or a dead marker. A null entry leaves
 * the card untouched.
 */
using UnityEngine;
using NetProtocol;
using System.Collections.Generic;

public class ExpeditionHeroItem : MonoBehaviour {
    // 每个UI星星约占的单位像素
    private const int SPACE = 16;
    public UISprite pngHeroIcon;
    public List<GameObject> goStar;
    public UILabel txtHeroLevel;
    public UISprite pngHeroGrade;
    public UISprite pngBlood;
    public GameObject goIsDead;
    public GameObject goBloodParent;
    public GameObject goStarParent;
    public void UpdateExpeditionHeroItem(EnemyHeroList heroList,bool isShowBlood=false)
    {
        if (heroList!=null)
        {
            // All stars are hidden first, so a card redrawn with fewer stars loses the extra ones.
            goStar.ForEach((GameObject item) => { item.SetActive(false); });
            pngHeroIcon.spriteName = HeroManager.instance.GetAllHeroByPetid(heroList.heroTplId).icon; ;
            for (int i = 0; i < heroList.heroStar; i++)
            {
                goStar[i].SetActive(true);
                //原来位置的基础上增加8个像素
                goStar[i].transform.localPosition = new Vector3(-8 * (heroList.heroStar - 1) + SPACE * i, 0, 0);
            }
            txtHeroLevel.text = heroList.heroLevel.ToString();
            // The grade is padded to two digits: grade 3 gives BG03, grade 12 gives BG12.
            pngHeroGrade.spriteName = "BG" + heroList.heroGrade.ToString().PadLeft(2,'0');
            // Current HP 0 means dead: the marker is shown, the bar is hidden and the icon is
            // grayed.
            if (heroList.heroCurrentHp==0)
            {
                goIsDead.SetActive(true);
                goBloodParent.SetActive(false);
                pngHeroIcon.color = Color.gray;
            }
            else
            {
                goIsDead.SetActive(false);
                goBloodParent.SetActive(true);
                pngHeroIcon.color = Color.white;
                // Current HP -1 is drawn as a full bar. Any other value is a fraction of max HP,
                // for example 250 of 1000 gives 0.25.
                if (heroList.heroCurrentHp==-1)
                {
                    pngBlood.fillAmount = 1;
                }
                else
                {
                   pngBlood.fillAmount = (float)heroList.heroCurrentHp / (float)heroList.heroMaxHp;
                }
            }
        }
    }

}
