/*
 * Shows the level-up comparison panel: slot 0 of each label array holds the values before the
 * level-up and slot 1 the values after it, read from level data through PlayerManager. The mask
 * and the close button share one handler that returns the panel to the pool.
 */
using UnityEngine;
using NetProtocol;
using JZWLEngine.Managers;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using LitJson;

/**
 * 角色升级界面
 */

public class PlayerLevelUpPanel : Panel
{
    public UILabel[] txtPlayerLevel;
    public UILabel[] txtCurrentPs;
    public UILabel[] txtCurrentMaxPs;
    public UILabel[] txtHeroLimit;
    public UIButton btnClose;

    protected override bool _fixDepth
    {
        get
        {
            return true;
        }
    }

    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(Mask).onClick += this._OnClickMask;
        Pool.GetComponent<UIEventListener>(this.btnClose).onClick += this._OnClickMask;
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(Mask).onClick -= this._OnClickMask;
        Pool.GetComponent<UIEventListener>(this.btnClose).onClick -= this._OnClickMask;
    }

    /// <summary>
    /// Expects both levels to have level-up data; the lookups are used without a null check.
    /// </summary>
    public void UpdatePlayerLevelUpPanel(int preLevel, int currentLevel)
    {
        PlayerLevelUpTplItem preXmlItem = PlayerManager.instance.GetPlayerLevelUpData(preLevel);
        txtPlayerLevel[0].text = preLevel.ToString();
        txtHeroLimit[0].text = preXmlItem.hero_max_lv.ToString();
        txtCurrentMaxPs[0].text = preXmlItem.physical_strength_max.ToString();
        // Index 0 shows the stamina as it is now, with no level-up gain added.
        txtCurrentPs[0].text = PlayerPhysicalStrengthManager.Instance.NowPlayerPhyStrength.ToString();

        PlayerLevelUpTplItem currentLevelXmlItem = PlayerManager.instance.GetPlayerLevelUpData(currentLevel);
        txtPlayerLevel[1].text = currentLevel.ToString();
        txtHeroLimit[1].text = currentLevelXmlItem.hero_max_lv.ToString();
        txtCurrentMaxPs[1].text = currentLevelXmlItem.physical_strength_max.ToString();

        // The new stamina is the current stamina plus add_ps for every level gained, from preLevel
        // + 1 through currentLevel. For example, going from 5 to 7 adds add_ps of levels 6 and 7.
        // If currentLevel is not above preLevel, the loop does not run and both sides show the
        // same stamina.
        int addPs = PlayerPhysicalStrengthManager.Instance.NowPlayerPhyStrength;
        int newLevel = preLevel + 1;
        for (int i = 0; i < currentLevel - preLevel; i++)
        {
            addPs += PlayerManager.instance.GetPlayerLevelUpData(newLevel).add_ps;
            newLevel++;
        }

        txtCurrentPs[1].text = addPs.ToString();
    }

    private void _OnClickMask(GameObject go)
    {
        Pool.Recycle(this.gameObject);
    }
}
