/*
 * Shows one hero's icon, star row, level and grade frame from a pet-list entry.
 */
using UnityEngine;

public class PVPHeroItem : MonoBehaviour
{
    public UISprite pngHeroIcon;
    public Phalanx goStar;
    public UILabel txtHeroLevel;
    public UISprite pngHeroGrade;

    public int starWidth;

    private Vector3 _starInitPos;

    void OnEnable()
    {
        _starInitPos = goStar.transform.localPosition;
    }

    public void UpdatePVPHeroItem(NetProtocol.Player_pet_list heroList)
    {
        JZLog.Log("hero list: " + heroList.cfg_pet_id);
        pngHeroIcon.spriteName = HeroManager.instance.GetAllHeroByPetid(heroList.cfg_pet_id).icon;
        goStar.Reset(1, heroList.star, heroList.star);
        // Shifts the star row left from the position saved in OnEnable by half the width of the
        // extra stars, using integer math: 3 stars with starWidth 30 move it 30 to the left.
        goStar.transform.localPosition = new Vector3(_starInitPos.x - (heroList.star - 1) * starWidth / 2, _starInitPos.y, _starInitPos.z);
        txtHeroLevel.text = heroList.hero_level.ToString();
        pngHeroGrade.spriteName = "BG" + heroList.grade.ToString().PadLeft(2, '0');
    }
}
