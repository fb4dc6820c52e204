/*
 * Drives one row of a hero's skill list, showing the name, icon, level and upgrade cost along with
 * an add button. Pressing the row shows a tooltip, with the detailed text only for an unlocked
 * skill. Clicking add is debounced. It then checks the hero's level, the player's coins and the
 * available skill points in that order, and only when all pass asks the proxy to upgrade the
 * skill. UpdateItem must run before any handler, because the handlers read the hero, data and
 * index it stores.
 */
using UnityEngine;
using System.Collections;
using JZWLEngine.Managers;

public class SkillInfo : MonoBehaviour 
{
    public UILabel name;
	public UISprite imgItem;
	public UIButton add;
	public UILabel txtGold;
	public UILabel skilllevel;
	public UISprite imgGold;
    public UISprite bgbtn;
	int index;
	HeroData hddata;
	public Transform parent;
    public const string SKILL_ENABLE = "Add_SpellPoint";
    public const string SKILL_UNABLE = "Add_SpellPoint_gray";
    public float onPressScale = 0;
	public HeroProxy proxy
	{
		get
		{
			return  PureMVC.Patterns.Facade.Instance.RetrieveProxy(HeroProxy.NAME) as HeroProxy;
		}
	}
	private SkillData _data;
	private bool isGet;
    private Vector3 pos;
    /// <summary>
    /// Level caps by skill slot. A slot at its cap hides its add button and cost.
    /// </summary>
    public const int SKILL_MAX_LEVEL_0 = 80;
    public const int SKILL_MAX_LEVEL_1 = 80;
    public const int SKILL_MAX_LEVEL_2 = 60;
    public const int SKILL_MAX_LEVEL_3 = 40;
    /// <summary>
    /// Blocks repeat clicks. It is cleared by a coroutine 0.05 seconds after each accepted click.
    /// </summary>
    private bool isAddSkillDealing = false;
    Vector3 addCoinPositioin = new Vector3(0,-24,0);
	void Awake()
	{
		Pool.GetComponent<UIEventListener>(add).onClick += _OnClickBtnAdd;
        Pool.GetComponent<UIEventListener>(add).onPress += _OnPress;
        Pool.GetComponent<UIEventListener>(this.gameObject).onPress += _OnClickBtnOpress;
	}

    void _OnPress(GameObject go, bool state)
    {
        
    }

    /// <summary>
    /// On press the tooltip opens 180 units to the right of the row; on release it closes.
    /// </summary>
    void _OnClickBtnOpress(GameObject go, bool state)
    {
        if (state == true)
        {
            if (isGet)
            {
                ShowControl.Show(_data.desc + "\n[ffa82b]" + _data.detailDesc + "[-]", new Vector3(pos.x + 180, pos.y, 0), 1);
            }
            else
            {
                ShowControl.Show(_data.desc, new Vector3(pos.x + 180, pos.y, 0), 1);
            }
        }
        else
        {
            ShowControl.Close();
        }
    }

    void _OnBtn(params object[] args)
    {
        add.GetComponentInChildren<UISprite>().color = Color.white;
    }

    
    IEnumerator _SetAddSkillDealingFalse()
    {
        yield return new WaitForSeconds(0.05f);
        isAddSkillDealing = false;
    }

    public void OnClickBtnAdd()
    {
        _OnClickBtnAdd(add.gameObject);
    }

	void _OnClickBtnAdd(GameObject go)
	{
        // The guard and the flag are set before the checks, so early returns also unblock through
        // the coroutine.
        if (isAddSkillDealing == true)
            return;
        bgbtn.spriteName = SKILL_UNABLE; 
        isAddSkillDealing = true;
        StartCoroutine(_SetAddSkillDealingFalse());
		// On this failure the button sprite stays in its disabled state.
		if (!isLevel())
		{
			Hint.Show(OTManager.Get("Hero_hero_level_no_enough"));
			return;
		}
		// When coins are short, the cost turns red, the coin exchange popup opens and the button
		// is re-enabled.
		if (GetSkillCoin(index) > PlayerManager.me.playerCoin)
		{
			txtGold.color = Color.red;
            GameObject pop = Pool.Get("GUI_ExchangeCoin", Scene.Instance.uiLayer2D);
            pop.transform.localPosition = addCoinPositioin;
            bgbtn.spriteName = SKILL_ENABLE;
			return;
		}
		// Reads the remaining skill points from the SkillItemPanel on the parent transform; with
		// none left, the skill exchange panel opens.
		if (parent.GetComponent<SkillItemPanel>().point <= 0)
        {
            Pool.Get("GUI_ExchangeSkillPanel", Scene.Instance.uiLayer2D);
            bgbtn.spriteName = SKILL_ENABLE;
			return;
		}
        // After the upgrade the cost label is refreshed and the hurt text floats up in yellow, 200
        // units to the left.
        proxy.UpdateSkill(index);
		txtGold.text = GetSkillCoin(index).ToString();
		ShowControl.Show(_data.hurt, new Vector3(pos.x - 200, pos.y, 0), 1, false, Color.yellow, true, 1);

        Audio.PlayClip("FinishTask");
	}

    /// <summary>
    /// True when the slot's level has reached its cap; indexes outside 0 to 3 are never treated as
    /// capped.
    /// </summary>
    private bool isEnough()
    {
        switch (index)
        {
            case 0:
                return hddata.dynamicData.skillLvs[index] >= SKILL_MAX_LEVEL_0;
            case 1:
                return hddata.dynamicData.skillLvs[index] >= SKILL_MAX_LEVEL_0;
            case 2:
                return hddata.dynamicData.skillLvs[index] >= SKILL_MAX_LEVEL_2;
            case 3:
                return hddata.dynamicData.skillLvs[index] >= SKILL_MAX_LEVEL_3;
            default:
                return false;
        }
    }

	/// <summary>
	/// Slots 0 and 1 need the hero's level above the skill level. Slot 2 needs it above skill level
	/// + 20, and slot 3 above skill level + 40. Example: hero level 50 with slot 2 at level 30
	/// gives 50 &lt;= 50, so false.
	/// </summary>
	private bool isLevel()
	{
		if (hddata.dynamicData.level <= hddata.dynamicData.skillLvs[index])
		{
			if (index == 1 || index == 0)
			{
				return false;
			}
		}
		if (hddata.dynamicData.level <= hddata.dynamicData.skillLvs[index] + SKILL_MAX_LEVEL_0 - SKILL_MAX_LEVEL_2 && index == 2)
		{
			return false;
		}
		if (hddata.dynamicData.level <= hddata.dynamicData.skillLvs[index] + SKILL_MAX_LEVEL_0 - SKILL_MAX_LEVEL_3 && index == 3)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// A null skill leaves the row unchanged. A null hero keeps the previously stored hero.
	/// </summary>
	public void UpdateItem(SkillData date, HeroData hd, bool isOpen, int i)
	{
		if (date != null)
		{
            pos = this.transform.localPosition;
			if (hd != null)
			{
				hddata = hd;
			}
			_data = date;
			index = i;
			isGet = isOpen;
			UpdateColor(GetSkillCoin(i), date);
		}
	}
    
	/// <summary>
	/// Cost grows with the current skill level of the slot. Indexes outside 0 to 3 cost 0.
	/// </summary>
	int GetSkillCoin(int index)
	{
        int sum = 0;
        switch (index)
        {
            case 0:
                // Slots 0 and 1 cost 500 per level up to level 40, then 20000 plus 1000 per level
                // above 40. Level 30 costs 15000 and level 50 costs 30000.
                sum = hddata.dynamicData.skillLvs[index] > 40 ? (hddata.dynamicData.skillLvs[index] - 40) * 1000 + 20000 : hddata.dynamicData.skillLvs[index] * 500;
                return sum;
            case 1:
                sum = hddata.dynamicData.skillLvs[index] > 40 ? (hddata.dynamicData.skillLvs[index] - 40) * 1000 + 20000 : hddata.dynamicData.skillLvs[index] * 500;
                return sum;
            case 2:
                // Slot 2 costs 10000 + 500 per level up to level 10, then 20000 plus 1000 per
                // level above 10. Level 5 costs 12500 and level 12 costs 22000.
                sum = hddata.dynamicData.skillLvs[index] > 10 ? (hddata.dynamicData.skillLvs[index] - 10) * 1000 + 20000 : hddata.dynamicData.skillLvs[index] * 500 + 10000 ;
                return sum;
            case 3:
                // Slot 3 costs 20000 + 1000 per level, so level 3 costs 23000.
                sum = hddata.dynamicData.skillLvs[index] * 1000 + 20000;
                return sum;
            default:
                return sum;
        }
	}
    /// <summary>
    /// Lays out the row for its unlocked or locked state. An unlocked row shows the level, a red
    /// cost when it is unaffordable and the add button in its level-dependent sprite.
    /// </summary>
    private void UpdateColor(int goldsum, SkillData date)
    {
        txtGold.text = goldsum.ToString();
        name.text = string.Format("{0}", date.name);
        imgItem.spriteName = date.icon;
        if (isGet == true)
        {
            skilllevel.text = string.Format("lv.{0}", hddata.dynamicData.skillLvs[index]);
            if( goldsum > PlayerManager.me.playerCoin )
            {
                txtGold.color = Color.red;
            }else{
                txtGold.color = Color.white;
            }
            imgItem.color = Color.white;
            if (!isLevel())
            {
                add.gameObject.SetActive(true);
                bgbtn.spriteName = SKILL_UNABLE;
                txtGold.gameObject.SetActive(true);
                imgGold.gameObject.SetActive(true);
            }
            else
            {
                add.gameObject.SetActive(true);
                bgbtn.spriteName = SKILL_ENABLE;
                txtGold.gameObject.SetActive(true);
                imgGold.gameObject.SetActive(true);
            }
            // At the level cap this overrides the branch above and hides the button and the cost.
            if (isEnough()) {
                add.gameObject.SetActive(false);
                imgGold.gameObject.SetActive(false);
                txtGold.gameObject.SetActive(false);
            }
        }
        else
        {
            // A locked row is tinted grey and hides the cost and the button. Slots 1 to 3 show
            // unlock text, and slot 0 keeps its existing label.
            imgItem.color = new Color(0.56f, 0.56f, 0.56f);
            add.gameObject.SetActive(false);
            txtGold.gameObject.SetActive(false);
            imgGold.gameObject.SetActive(false);
            switch (index)
            {
                case 1:
                    skilllevel.text = OTManager.Get("Hero_unlock_skill_1");
                    break;
                case 2:
                    skilllevel.text = OTManager.Get("Hero_unlock_skill_2");
                    break;
                case 3:
                    skilllevel.text = OTManager.Get("Hero_unlock_skill_3");
                    break;
                default:
                    break;
            }
        }
    }

    void OnDestroy()
    {
        Pool.GetComponent<UIEventListener>(this.gameObject).onPress -= _OnClickBtnOpress;
		Pool.GetComponent<UIEventListener>(add).onClick -= _OnClickBtnAdd;
        Pool.GetComponent<UIEventListener>(add).onPress -= _OnPress;
    }
}
