using UnityEngine;

/// <summary>
/// Enchanting costs, one row per equipment grade colour.
/// </summary>
public class EnchantingTpl : ScriptableObject
{
    public EnchantingTplItem[] tpls;
}

[System.Serializable]
public class EnchantingTplItem
{
    public int equip_grade;
    /// <summary>
    /// Experience needed for each enchanting level, e.g. "[10,20,30]"; a 0 ends the list.
    /// </summary>
    public string enchanting_exp;
    public int enchanting_cost;     //每点经验金币
    public int convert_rate;
    public int diamond_cost;        //每点经验钻石

    private int[] _needExp;

    public int[] GetNeedEnchantingExp()
    {
        if (_needExp == null)
        {
            string[] parts = enchanting_exp.Trim(new char[] { '[', ']' }).Split(',');
            _needExp = new int[parts.Length];
            for (int i = 0; i < parts.Length; i++)
            {
                _needExp[i] = int.Parse(parts[i]);
            }
        }
        return _needExp;
    }

    public int GetMaxEnchantingLevel()
    {
        int[] exps = GetNeedEnchantingExp();
        int level = 0;
        while (level < exps.Length && exps[level] != 0)
        {
            level++;
        }
        return level;
    }

    public int GetAllExp()
    {
        int[] exps = GetNeedEnchantingExp();
        int sum = 0;
        for (int i = 0; i < GetMaxEnchantingLevel(); i++)
        {
            sum += exps[i];
        }
        return sum;
    }

    /// <summary>
    /// Drops the parsed levels so they are read again from enchanting_exp.
    /// </summary>
    public void ClearEnchantingData()
    {
        _needExp = null;
    }
}
