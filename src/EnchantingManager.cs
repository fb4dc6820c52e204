/*
 * Looks up enchanting templates by equipment grade and caches them in a dictionary that is emptied
 * whenever the template table reloads. It turns accumulated experience into an enchanting level by
 * walking the grade's per-level experience costs.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Config;
using JZWLEngine.Managers;
using JZWLEngine.Net.Protocol;
using NetProtocol;

public class EnchantingManager
{
    public const int MAX_ENCHANTING_LEVEL = 5; 
    public const float INCREACE_COEFFICIENT = 0.2f;

    /// <summary>
    /// Template per grade, filled on first request; a grade with no template caches null.
    /// </summary>
    private Dictionary<int, EnchantingTplItem> enchantingDic;

    #region 单实例
    public EnchantingManager() {}

    private static EnchantingManager _instance = new EnchantingManager();
    
    public static EnchantingManager instance
    {
        get { return _instance; }
    }
    #endregion
    #region 初始化方法
    public void Init()
    {
        InitTpl();

        TPLManager.instance.AddAfterTplUpdate(TPLManager.instance.enchantingTplItems.GetType().ToString(), UpdateEnchantingTpl);
    }

    public void InitTpl()
    {
        UpdateEnchantingTpl();
    }

    private void UpdateEnchantingTpl()
    {
        enchantingDic = new Dictionary<int, EnchantingTplItem>();
    }

    public EnchantingTplItem GetEnchantingTpl(int grade)
    {
        if (!enchantingDic.ContainsKey(grade))
        {
            enchantingDic.Add(grade, Array.Find(TPLManager.instance.enchantingTplItems, item => item.equip_grade == grade));
        }
        return enchantingDic[grade];
    }

    /// <summary>
    /// The costs add up. With costs [10, 20, 30, 0] and exp 35, level 1 needs 10 and level 2 needs
    /// 30, but level 3 needs 60, so the result is 2.
    /// </summary>
    public int GetEnchantingLevel(int exp, int grade)
    {
        int[] ias = GetEnchantingTpl(grade).GetNeedEnchantingExp();
        int level = 0;
        int iNeedExp = 0;
        for (int i = 0; i < ias.Length; i++)
        {
            // A zero cost ends the list, even if more slots follow.
            if (ias[i] == 0) break;
            
            iNeedExp = iNeedExp + ias[i];
            if (exp >= iNeedExp)
            {
                level++;
            }
            else break;
        }
        return level;
    }

    public int GetCurrentLevelMaxChantingExp(int grade, int level)
    {
        // Returns the single cost at that level index, not a running total; the index must be
        // inside the cost array.
        return GetEnchantingTpl(grade).GetNeedEnchantingExp()[level];
    }

    public int GetNearestInt(int count, float rate)
    {
        if (count == 0) return 0;
        // Rounds count * rate / 100 up for positive products: count 3, rate 50 gives (150 - 1) /
        // 100 + 1 = 2, and count 2, rate 50 gives 1.
        return (int)(count * rate - 1.0f) / 100 + 1;
    }
    #endregion
}
