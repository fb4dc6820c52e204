/*
 * Keeps the player's backpack as a list of ItemGoods built from server messages, and answers item
 * and equipment-forging questions using the goods templates held by TPLManager. Init must run
 * first: it builds the grade-colour cache and registers the handlers. A full item list (message
 * 15510) replaces the backpack, a change list (15140) patches it, and a forging result (15534)
 * becomes a success or failure event. Both backpack handlers dispatch UPDATE_BACKPACK once per
 * message, after the list is settled. Forging checks turn a hero id and slot into an equipment
 * goods id, then into its template, and compare its cost and materials with the player's coins and
 * held counts.
 */
using JZWLEngine.Managers;
using JZWLEngine.Net.Protocol;
using NetProtocol;
using System;
using System.Collections.Generic;
using UnityEngine;

public class ItemManager
{
	public enum GradeColor
	{
		None,
		White,
		Green,
		Blue,
		Purple
	}

	public const string UPDATE_BACKPACK = "UPDATE_BACKPACK";

	private List<ItemGoods> _goods = new List<ItemGoods>();

	private int _pos;

	private List<CombineEntity> _combimeTpls;

	private Dictionary<GradeColor, Color> _colorDic;

	/// <summary>
	/// Created by the static initializer while _instance is still null, so the constructor's guard
	/// passes once; any later new ItemManager() throws.
	/// </summary>
	private static ItemManager _instance = new ItemManager();

	public List<ItemGoods> goods
	{
		get
		{
			return this._goods;
		}
		private set
		{
			this._goods = value;
		}
	}

	public int pos
	{
		get
		{
			return this._pos;
		}
		set
		{
			this._pos = value;
		}
	}

	public static ItemManager instance
	{
		get
		{
			return ItemManager._instance;
		}
	}

	public ItemManager()
	{
		if (ItemManager._instance != null)
		{
			throw new UnityException("Error: Please use instance to get ItemManager.");
		}
	}

	public void InitTpl()
	{
		this.UpdateCombimeTpl();
		this.UpdateColorTpl();
	}

	private void UpdateCombimeTpl()
	{
	}

	private void UpdateColorTpl()
	{
		this._colorDic = new Dictionary<GradeColor, Color>();
	}

	public void Init()
	{
		this.InitTpl();
		ProtocolManager.AddListener<PtAction<ItemData>>(15510, new PtAction<ItemData>(this._OnGetItemInfoComplete));
		ProtocolManager.AddListener<PtAction<BackPackChange>>(15140, new PtAction<BackPackChange>(this._OnBackPackChange));
		ProtocolManager.AddListener<PtAction<EquipmentForgingRsult>>(15534, new PtAction<EquipmentForgingRsult>(this._OnForgingComplete));
		// Each colour template reload replaces the colour cache with an empty dictionary, so
		// GetColorFromTpl reads fresh template colours on its next lookup.
		TPLManager.instance.AddAfterTplUpdate(TPLManager.instance.colorTplItems.ToString(), new Action(this.UpdateColorTpl));
		TPLManager.instance.AddAfterTplUpdate(TPLManager.instance.goodstplItems.ToString(), new Action(this.UpdateCombimeTpl));
	}

	public List<int> GetCanForingEquipIds(int goodsTplId)
	{
		GoodsEntity goodsEntity = this.GetGoodsEntity(goodsTplId);
		if (goodsEntity == null)
		{
			return new List<int>();
		}
		// Returns a copy, so callers may change the list without touching the template's
		// equipments; an unknown template id gives an empty list.
		return new List<int>(goodsEntity.equipments);
	}

	private void _OnForgingComplete(int errCode, EquipmentForgingRsult down)
	{
		// A non-zero error code dispatches nothing; only result 0 counts as success, and any other
		// result counts as failure.
		if (errCode == 0)
		{
			if (down.result == 0)
			{
				EventManager.Dispatch(ItemManager.instance, "STRENGTHEN_EQUIPMENT_FORGING_SUCCESS", new object[0]);
			}
			else
			{
				EventManager.Dispatch(ItemManager.instance, "STRENGTHEN_EQUIPMENT_FORGING_FAILED", new object[0]);
			}
		}
	}

	private void _OnBackPackChange(int errCode, BackPackChange down = null)
	{
		if (errCode == 0)
		{
			for (int i = 0; i < down.goodsArray.Length; i++)
			{
				GoodsArray goodsArray = down.goodsArray[i];
				ItemGoods itemGoods = null;
				// Entries are matched by goodsId. A goods not yet held is added as sent. A held
				// one is removed when its count drops to zero or below, and is refreshed in place
				// otherwise.
				itemGoods = this.GetGoods(goodsArray.goodsId);
				if (itemGoods == null)
				{
					itemGoods = new ItemGoods();
					itemGoods.PackagingGoods(goodsArray);
					this.goods.Add(itemGoods);
				}
				else if (itemGoods != null)
				{
					if (goodsArray.goodsNum <= 0)
					{
						this.goods.Remove(itemGoods);
					}
					else
					{
						itemGoods.PackagingGoods(goodsArray);
					}
				}
			}
			EventManager.Dispatch(ItemManager.instance, "UPDATE_BACKPACK", new object[0]);
		}
		else
		{
			JZLog.Log("Error: Get Item Change Information Error.");
		}
	}

	private void _OnGetItemInfoComplete(int errCode, ItemData down = null)
	{
		if (errCode == 0)
		{
			// A full item list replaces the backpack rather than merging into it.
			this.goods.Clear();
			for (int i = 0; i < down.goodsArray.Length; i++)
			{
				GoodsArray goodsArray = down.goodsArray[i];
				ItemGoods itemGoods = new ItemGoods();
				itemGoods.PackagingGoods(goodsArray);
				this.goods.Add(itemGoods);
			}
			EventManager.Dispatch(ItemManager.instance, "UPDATE_BACKPACK", new object[0]);
		}
		else
		{
			JZLog.Log("Error: Get Item Information Error.");
		}
	}

	public GoodsEntity GetGoodsEntity(int id)
	{
		// Linear search over the goods templates; returns null when no template has that id.
		return Array.Find<GoodsEntity>(TPLManager.instance.goodstplItems, (GoodsEntity e) => e.id == id);
	}

	public ItemGoods.GoodsType GetGoodsType(int id)
	{
		GoodsEntity goodsEntity = this.GetGoodsEntity(id);
		return (ItemGoods.GoodsType)goodsEntity.type;
	}

	public List<ItemGoods> GetGoodsByType(ItemGoods.GoodsType type)
	{
		return this.goods.FindAll((ItemGoods e) => e.goodsType == type);
	}

	public List<ItemGoods> Goods
	{
		get
		{
			return this.goods;
		}
	}

	public ItemGoods GetGoods(int id)
	{
		// Returns null both when nothing matches and when the search throws.
		try
		{
			return this.Goods.Find((ItemGoods item) => item.goodsId == id);
		}
		catch (Exception)
		{
		}
		return null;
	}

	public ushort GetGoodsNum(int TplId)
	{
		ItemGoods goods = this.GetGoods(TplId);
		if (goods == null)
		{
			return 0;
		}
		return goods.num;
	}

	public int GetForgingCost(int heroId, int pos)
	{
		int equipmentGoodsId = this.GetEquipmentGoodsId(heroId, pos);
		return this.GetForgingCost(equipmentGoodsId);
	}

	public int GetForgingCost(int goodsId)
	{
		return this.GetForgingCost(this.GetGoodsEntity(goodsId));
	}

	public int GetForgingCost(GoodsEntity entity)
	{
		if (entity == null)
		{
			return 0;
		}
		return entity.forgingCost;
	}

	public bool IsForgingAble(int heroId, int pos)
	{
		GoodsEntity goodsEntity = this.GetGoodsEntity(this.GetEquipmentGoodsId(heroId, pos));
		return this.IsForgingAble(goodsEntity);
	}

	public bool IsForgingAble(GoodsEntity entity)
	{
		return entity != null && entity.forgingMaterials.Length > 0;
	}

	public bool CanForge(int heroId, int pos)
	{
		// The grade and level checks are separate methods and are not part of this test.
		return this.IsForgingAble(heroId, pos) && this.IsForgingCostEnough(heroId, pos) && this.IsForgingMaterialsEnough(heroId, pos);
	}

	public bool IsForgingGradeEnough(int heroId, int pos)
	{
		EquipData equipData = HeroManager.instance.GetEquipData(heroId, pos);
		HeroData heroByPetid = HeroManager.instance.GetHeroByPetid(heroId);
		// Equipment may be forged only while it is below the hero's grade: equipment grade 2 with
		// hero grade 3 passes (3 <= 3), but 3 with 3 does not.
		return equipData.dynamicData.grade + 1 <= heroByPetid.dynamicData.grade;
	}

	public bool IsForgingMaterialsEnough(int heroId, int pos)
	{
		int equipmentGoodsId = this.GetEquipmentGoodsId(heroId, pos);
		return this.IsForgingMaterialsEnough(equipmentGoodsId);
	}

	public bool IsForgingMaterialsEnough(int goodsId)
	{
		if (this.GetGoodsEntity(goodsId) == null)
		{
			JZLog.LogError("===== Goods Not Exists, Id:" + goodsId);
		}
		return this.IsForgingMaterialsEnough(this.GetGoodsEntity(goodsId));
	}

	public bool IsForgingMaterialsEnough(GoodsEntity entity)
	{
		if (entity == null)
		{
			return false;
		}
		if (entity.forgingMaterials.Length <= 0)
		{
			return false;
		}
		GoodsSpec[] forgingMaterials = entity.forgingMaterials;
		for (int i = 0; i < forgingMaterials.Length; i++)
		{
			GoodsSpec goodsSpec = forgingMaterials[i];
			// A material fails only when the held count is short and the material cannot itself be
			// forged from its own materials, which is checked recursively. Held counts are not
			// reserved between materials.
			if ((int)this.GetGoodsNum(goodsSpec.goodsId) < goodsSpec.num && !this.IsForgingMaterialsEnough(goodsSpec.goodsId))
			{
				return false;
			}
		}
		return true;
	}

	public bool IfHasEquipment(int heroId, int pos)
	{
		HeroData data = HeroManager.instance.mercenaries.Find((HeroData e) => e.tplID == heroId);
		return this.IfHasEquipment(data, pos);
	}

	public bool IfHasEquipment(HeroData hero, int pos)
	{
		return (int)this.GetGoodsNum(this.GetEquipmentGoodsId(hero, pos)) > 0;
	}

	public bool IsForgingLevelEnough(int heroId, int pos)
	{
		EquipData equipData = HeroManager.instance.GetEquipData(heroId, pos);
		Update_heroDown heroInfo = HeroManager.instance.GetHeroInfo(heroId);
		// Fails when there is no next template to forge into.
		return equipData.nextTpl != null && (int)heroInfo.level >= equipData.nextTpl.forginglevel;
	}

	public bool IsForgingCostEnough(int heroId, int pos)
	{
		int equipmentGoodsId = this.GetEquipmentGoodsId(heroId, pos);
		return this.IsForgingCostEnough(equipmentGoodsId);
	}

	public bool IsForgingCostEnough(int goodsId)
	{
		// Goods without a template cost 0, so this is true for them.
		return this.GetForgingCost(goodsId) <= PlayerManager.me.playerCoin;
	}

	public bool IsForgingCostEnough(GoodsEntity entity)
	{
		return this.GetForgingCost(entity) <= PlayerManager.me.playerCoin;
	}

	public int GetEquipmentGoodsId(int heroId, int pos)
	{
		HeroData data = HeroManager.instance.mercenaries.Find((HeroData e) => e.tplID == heroId);
		return this.GetEquipmentGoodsId(data, pos);
	}

	public int GetEquipmentGoodsId(HeroData hero, int pos)
	{
		// baseEquipID holds one goods id per grade step, and the hero's gradeIndex picks the one
		// that fills slot pos.
		int result = hero.equips[pos].baseEquipID[(int)hero.dynamicData.gradeIndex];
		return result;
	}

	public Color GetEquipColor(int gradeColor)
	{
		return this.GetColorFromTpl((GradeColor)gradeColor);
	}

	private Color GetColorFromTpl(GradeColor gradeColor)
	{
		// Colours are looked up lazily per grade and then cached. _colorDic is built by InitTpl,
		// so this needs Init to have run first.
		if (!this._colorDic.ContainsKey(gradeColor))
		{
			this._colorDic.Add(gradeColor, UIUtil.ChangeBytesToColor(Array.Find<EquipColor>(TPLManager.instance.colorTplItems, (EquipColor item) => item.colorType == (byte)gradeColor).color));
		}
		return this._colorDic[gradeColor];
	}
}
