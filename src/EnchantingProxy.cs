/*
 * Keeps the enchanting session state: the equipment being enchanted, its running exp and the
 * chosen materials merged by item id. Material entries call AddMaterials and SubMaterials, which
 * adjust the exp and notify the panel. SendEnchantingEquip sends the list under message id 15537,
 * and a reply on the same id clears the list when its code is zero. OnRegister must run before
 * other calls, since it creates the list.
 */
using System.Collections.Generic;
using System.Linq;
using PureMVC.Patterns;
using JZWLEngine.Net.Protocol;
using JZWLEngine.Managers;
using UnityEngine;
using NetProtocol;


public class EnchantingProxy : Proxy
{
    public static string NAME = "EnchantingProxy";

    List<EnchantingMaterialInfo> _materials;

    EnchantingTplItem _currentEnchatingEquip;
    int _currentEquipMaxExp;
    int _currentEquipExp;

    ItemGoods _currentSelectMaterial;

    public EnchantingProxy()
        : base(NAME)
    {
    }

    public EnchantingTplItem currentEnchatingEquip
    {
        get { return _currentEnchatingEquip; }
    }

    public int currentEquipExp
    {
        get { return _currentEquipExp; }
        set { _currentEquipExp = value; }
    }

    public ItemGoods currentSelectMaterial
    {
        get { return _currentSelectMaterial; }
    }

    public override void OnRegister()
    {
        _materials = new List<EnchantingMaterialInfo>();
        _currentEquipMaxExp = 0;
        _currentEquipExp = 0;
        ProtocolManager.AddListener<PtAction>(15537, _OnEnchangtingDown);
    }

    public override void OnRemove()
    {
        ClearAllMaterials();
        _materials = null;
        _currentEquipMaxExp = 0;
        _currentEquipExp = 0;
        ProtocolManager.RemoveListener<PtAction>(15537, _OnEnchangtingDown);
    }

    void _OnEnchangtingDown(int errCode)
    {
        Debug.Log(errCode);
        // Non-zero codes leave the materials and exp untouched.
        if (errCode == 0)
        {
            ClearAllMaterials();
            SendNotification(EnchantingNote.UPDATE_ENCHANTING_PANEL, new object[] { EnchantingPanel.EnchantState.Enchanting_Success, 0 });
        }
    }

    public void AddMaterials(int id, int exp, ItemGoods SelectMaterial)
    {
        // A repeated id only bumps the count; its stored exp stays the value from the first add.
        if (_materials.Exists(item => item.Id == id))
        {
            _materials.Find(item => item.Id == id).count++;
        }
        else
        {
            EnchantingMaterialInfo material = new EnchantingMaterialInfo();
            material.count = 1;
            material.enchantingExp = exp;
            material.Id = id;
            _materials.Add(material);
        }
        this._currentSelectMaterial = SelectMaterial;
        // Each unit adds its exp once, so two units of 30 raise currentEquipExp by 60.
        currentEquipExp += exp;
        SendNotification(EnchantingNote.UPDATE_ENCHANTING_PANEL, new object[] { EnchantingPanel.EnchantState.Select_Material, 0 });
    }

    public void SubMaterials(int id)
    {
        if (_materials.Exists(item => item.Id == id))
        {
            EnchantingMaterialInfo material = _materials.Find(item => item.Id == id);
            currentEquipExp -= material.enchantingExp;
            material.count--;
            // The entry is removed when its count reaches zero, so the list holds only positive
            // counts.
            if (material.count <= 0)
            {
                _materials.Remove(material);
            }
        }
        // The selection is cleared and the panel notified even when the id was not in the list.
        this._currentSelectMaterial = null;
        SendNotification(EnchantingNote.UPDATE_ENCHANTING_PANEL, new object[] { EnchantingPanel.EnchantState.Select_Material, 0 });
    }

    public int GetAllMaterialsExp()
    {
        int exp = 0;
        // Sums exp times count; entries of 30 x2 and 50 x1 give 110.
        _materials.ForEach(item => exp += item.enchantingExp * item.count);
        return exp;
    }

    public void ClearAllMaterials()
    {
        _materials.Clear();
    }

    public void SetCurrentEquipInfo(EnchantingTplItem equip, int currentExp)
    { 
        _currentEnchatingEquip = equip;
        _currentEquipExp = currentExp;
    }

    public int GetCurrentEquipAllEnchantingExp()
    {
        // Throws if no equipment was set through SetCurrentEquipInfo; the result is also cached in
        // _currentEquipMaxExp.
        _currentEquipMaxExp = _currentEnchatingEquip.GetAllExp();
        return _currentEquipMaxExp;
    }

    public int GetCurrentLevelExp()
    {
        int[] levelExps = _currentEnchatingEquip.GetNeedEnchantingExp();
        int exp = _currentEquipExp;
        // Subtracts each level requirement that still fits, leaving the exp inside the current
        // level. Example: requirements 100, 200, 300 and exp 350 give 250, then 50, and 300 no
        // longer fits, so 50 is returned. Later requirements are still tried after one does not
        // fit.
        for (int i = 0; i < levelExps.Length; i++)
        {
            if (exp - levelExps[i] >= 0)
            {
                exp -= levelExps[i];
            }
        }
        return exp;

    }

    public void SendEnchantingEquip(byte type, int heroId, byte equipPos)
    {
        // Materials stay in the list after sending; only a zero reply code clears them.
        ProtocolManager.instance.SendMessage(15537, new EnchantingEquipUp()
        {
            type = type,
            equipPos = equipPos,
            heroTplId = heroId,
            materials = _materials.ConvertAll((item) => new EnchantingMaterial() { itemId = item.Id, itemCount = item.count }).ToArray()
        });
    }

    public class EnchantingMaterialInfo
    {
        public int Id;
        public int count;
        public int enchantingExp;
    }
}
