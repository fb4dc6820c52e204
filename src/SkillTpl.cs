/*
 * ScriptableObject asset of skill rows whose methods turn level-scaled numbers, stored as
 * bracketed comma lists, into display text. ReturnDetailDesc parses base_display and display_bylv
 * once into cached int arrays, then fills each '#' in detail_desc with a scaled value.
 * ReturnSkillPropertyAdd parses skill_property_add again on every call and returns its first entry
 * with a level-scaled amount.
 */
using UnityEngine;

public class SkillTpl : ScriptableObject
{
    public SkillTplItem[] tpls;

}


[System.Serializable]
public class SkillTplItem
{
    public int id;
    public int hero_id;
    public int positon;
    public int base_lvup_coin;
    public int coin_bylv;

    public string base_display;
    public string display_bylv;

    public string name;
    public string desc;
    public string detail_desc;
    public int icon;
    public string hurt;

    public string skill_property_add;

    private int[] _base_display;

    private int[] _display_bylv;
    
    private int[] _skill_property_add;


    public string ReturnDetailDesc(int skillLevel)
    {
        // Both caches are filled together, so a null _base_display means neither has been parsed
        // yet. int.Parse throws on any entry that is not an integer.
        if (_base_display == null)
        {
            string[] baseDisplayStrArr = base_display.Trim(new char[] { '[', ']' }).Split(',');
            _base_display = new int[baseDisplayStrArr.Length];

            for (int i = 0; i < baseDisplayStrArr.Length; i++)
            {
                _base_display[i] = int.Parse(baseDisplayStrArr[i]);
            }

            baseDisplayStrArr = display_bylv.Trim(new char[] { '[', ']' }).Split(',');
            _display_bylv = new int[baseDisplayStrArr.Length];

            for (int j = 0; j < baseDisplayStrArr.Length; j++)
            {
                _display_bylv[j] = int.Parse(baseDisplayStrArr[j]);
            }
        }

        int detailDescSplitLength = detail_desc.Split('#').Length;

        string p = detail_desc;

        System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex("#");

        // Splitting on '#' yields one more piece than there are markers, so the loop runs once per
        // marker. Each pass replaces the first remaining marker with base + level × (bylv / 10);
        // base 100, bylv 25 and level 3 give 107.5. Every marker needs an entry at the same index
        // in both arrays.
        for (int i = 0; i < detailDescSplitLength - 1; i++)
        {
            p = r.Replace(p, ((float)(_base_display[i] + skillLevel * (_display_bylv[i] / 10.0f))).ToString(), 1);
        }


        return p;
    }

    public string[] ReturnSkillPropertyAdd(int skillLevel)
    {
        if (string.IsNullOrEmpty(skill_property_add))
        {
            return new string[] { "0" };
        }
        string[] skillPropertyAddStrArr = skill_property_add.Trim(new char[] { '[', ']' }).Split(',');
        if (skillPropertyAddStrArr.Length == 1 && string.IsNullOrEmpty(skillPropertyAddStrArr[0]))
        {
            return new string[] { "0" };
        }
        _skill_property_add = new int[skillPropertyAddStrArr.Length];

        for (int i = 0; i < skillPropertyAddStrArr.Length; i++)
        {
            _skill_property_add[i] = int.Parse(skillPropertyAddStrArr[i]);
        }

        if (skillPropertyAddStrArr.Length < 2)
        {
            return new string[] { "0" };
        }

        string[] result = new string[2];
        result[0] = skillPropertyAddStrArr[0];
        if (skillLevel != 0)
        {
            result[1] = (_skill_property_add[1] + skillLevel * _skill_property_add[2]).ToString();
        }
        else
        {
            result[1] = "0";
        }
        return result;
    }
}
