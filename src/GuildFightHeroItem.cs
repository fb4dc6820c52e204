/*
 * Shows one hero's icon, star row, level, grade frame and HP bar.
 */
using UnityEngine;
using NetProtocol;

public class GuildFightHeroItem : MonoBehaviour {

	public UISprite pngHeroIcon;
	public Phalanx goStar;
	public UILabel txtHeroLevel;
	public UISprite pngHeroGrade;
	public UISlider hpSlider;

	public int starWidth;

	private Vector3 _starInitPos;
	public void Awake()
	{
		_starInitPos = goStar.transform.localPosition;
	}
	public void UpdateContent(PlayerHero hero)
	{
		pngHeroIcon.spriteName = HeroManager.instance.GetAllHeroByPetid (hero.cfg_id).icon;
		goStar.Reset (1, hero.star, hero.star);
		// Shifts the star row left by half the extra stars' width to centre it: 3 stars at
		// starWidth 20 move it 20 units.
		goStar.transform.localPosition = new Vector3(_starInitPos.x-(hero.star-1)*starWidth/2, _starInitPos.y, _starInitPos.z);
		txtHeroLevel.text = hero.level.ToString ();
		JZLog.Log (hero.color);
		// Color is padded to two digits, so color 3 gives BG03.
		pngHeroGrade.spriteName = "BG" + hero.color.ToString().PadLeft(2,'0');
		_SetHp (hero.hp, hero.hp_limit);
	}

	void _SetHp(float nowHp, float maxHp)
	{
		float value;
		// An HP of -1 shows a full bar.
		if (nowHp == -1) {
			value = 1;
		} else {
			value = nowHp/maxHp;
		}
		hpSlider.value = value;
	}





}
