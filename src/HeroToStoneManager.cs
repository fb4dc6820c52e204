using System.Collections.Generic;

/// <summary>
/// Soul stones a hero already owned turns into, by its birth star level; reloaded whenever the
/// hero-to-stone table updates.
/// </summary>
public class HeroToStoneManager
{
    private List<HeroToStone> m_HeroToStoneList = new List<HeroToStone>();

    private static HeroToStoneManager instance = new HeroToStoneManager();

    #region 初始化数据
    public void Init()
    {
        InitTpl();
        TPLManager.instance.AddAfterTplUpdate(TPLManager.instance.heroToStoneTplItems.ToString(), GetHeroToStoneData);
    }

    public void InitTpl()
    {
        GetHeroToStoneData();
    }
    #endregion

    #region 表格内容
    public void GetHeroToStoneData()
    {
        m_HeroToStoneList.Clear();
        foreach (HeroToStone heroToStone in TPLManager.instance.heroToStoneTplItems)
        {
            m_HeroToStoneList.Add(heroToStone);
        }
    }
    #endregion

    /// <summary>
    /// -1 when the table has no row for the star level.
    /// </summary>
    public int GetStoneNumByStarLevel(int starLevel)
    {
        HeroToStone heroToStone = m_HeroToStoneList.Find(h => h.star_level == starLevel);
        return heroToStone != null ? heroToStone.stone_num : -1;
    }

    public static HeroToStoneManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new HeroToStoneManager();
            }
            return instance;
        }
    }
}
