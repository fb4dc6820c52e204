using UnityEngine;
using PureMVC.Patterns;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Forging screen panel. The forging chain is a stack whose last entry is the equipment being
/// forged now; the earlier entries are the path the player took to reach it.
/// </summary>
public class ForgingPanelReal : Panel {
	public const string lackColor = "[FF0000]";

	#region Event And FxHandler
	/// <summary>
	/// Raised once from _Init so that effects played elsewhere stop when this panel opens. A null
	/// check guards the case where nothing has subscribed.
	/// </summary>
	public delegate void StopFxHandler();
	public static event StopFxHandler StopFxEvent;
	#endregion

	#region Inspector Properties
	public UISprite backgroundSprite;
	public UIButton forgingBtn;
	public UILabel forgingBtnLabel;
	public UILabel forgingEquipmentName;
	public UILabel costLabel;
	public UIButton closeBtn;
	public GameObject[] lines;
	public int materialsSpace;
	public UISprite nowForgingItemSprite;
	public PhalanxBox forgingChain;
	public GameObject goDropSection;
	public GameObject goForgingSection;
	public Phalanx dungepnPhalanx;
	public UILabel show;	// 几级英雄

	public EquipmentItemSlot nowForgingItemSlot;
	public Phalanx materialItemsPhalanx;
	public float animationDuration;
	#endregion

	#region Properties
	private int _kindsOfMaterials;
	private List<GoodsEntity> _forgingEquipmentList = new List<GoodsEntity>();
	/// <summary>
	/// 装备链
	/// </summary>
	/// <value>The forging equipment list.</value>
	public List<GoodsEntity> forgingEquipmentList {
		get { return _forgingEquipmentList; }
		private set { _forgingEquipmentList = value; }
	}
	private string _heroLevelNotEnough;
	private string _heroGradeNotEnough;
	private string _materialNotEnough;
	private bool _isWaitingForResult = false;

	public float width {
		get { return backgroundSprite.width; }
	}
	private Vector3 addCoinPositioin = new Vector3(0 , -24 , 0);
	#endregion

	#region Private Methods
	/// <summary>
	/// Looks up the goods id of the equipment at slot pos for hero template tplId, then pushes it
	/// onto the chain.
	/// </summary>
	public void Push(int tplId, int pos) {
		Push(ItemManager.instance.GetEquipmentGoodsId(tplId,pos));
	}
	/// <summary>
	/// Appends to the chain and redraws the whole panel. The new entry becomes the item being
	/// forged.
	/// </summary>
	public void Push(int goodsId) {
		this.forgingEquipmentList.Add(ItemManager.instance.GetGoodsEntity(goodsId));
		UpdateContent();
	}

	/// <summary>
	/// Keeps entries 0..index and drops everything after them. A chain of one entry is never cut,
	/// so the root equipment always stays. Example: with Count 4, Pop(1) removes 2 entries and
	/// leaves 2.
	/// </summary>
	public void Pop(int index) {
		if(forgingEquipmentList.Count > 1) {
			this.forgingEquipmentList.RemoveRange(index + 1, this.forgingEquipmentList.Count - index - 1);
			UpdateContent();
		}
		JZLog.Log("Pop index: " + index);
		JZLog.Log("after pop, Count:" + this.forgingEquipmentList.Count);
	}

    public void Move(float d, Vector3 v) {
        TweenPosition.Begin(this.gameObject, d, v);
    }
	protected override void _Init ()
	{
		base._Init ();
		_heroLevelNotEnough = OTManager.Get("forging_hero_level_not_enough");
		_heroGradeNotEnough = OTManager.Get("forging_hero_grade_not_enough");
		_materialNotEnough = OTManager.Get("forging_material_not_enough");
		EventManager.instance.AddEventListener<System.Action>(PlayerManager.instance, "UPDATE_PLAYER", _UpdateCost);
		EventManager.instance.AddEventListener<System.Action>(ItemManager.instance, "STRENGTHEN_EQUIPMENT_FORGING_SUCCESS", _OnForgingComplete);
		EventManager.instance.AddEventListener<System.Action>(ItemManager.instance, "STRENGTHEN_EQUIPMENT_FORGING_FAILED", _OnForgingFailed);
		// Runs before the button events are registered, so outside effects are already stopped
		// when the panel becomes usable.
		if(StopFxEvent != null)
			StopFxEvent();
		_RegisterButtonEvents();
	}

	protected override void _Dispose() {
		EventManager.instance.RemoveEventListener<System.Action>(PlayerManager.instance, "UPDATE_PLAYER", _UpdateCost);
		EventManager.instance.RemoveEventListener<System.Action>(ItemManager.instance, "STRENGTHEN_EQUIPMENT_FORGING_SUCCESS", _OnForgingComplete);
		EventManager.instance.RemoveEventListener<System.Action>(ItemManager.instance, "STRENGTHEN_EQUIPMENT_FORGING_FAILED", _OnForgingFailed);
		_RemoveButtonEvents();
		// Only the line for the current material count can be active, so turning that single line
		// off is enough.
		if(_kindsOfMaterials > 0)
			lines[_kindsOfMaterials - 1].SetActive(false);
		base._Dispose();
	}

	/// <summary>
	/// The material icons fly off first. The chain is popped only once the animation has run, in
	/// afterAnimation.
	/// </summary>
	private void _OnForgingComplete() {
		foreach(GameObject go in materialItemsPhalanx.items) {
			go.GetComponent<StrengthenMaterialSlot>().Move(animationDuration);
		}
		StartCoroutine("afterAnimation");
	}

	IEnumerator afterAnimation() {
		yield return new WaitForSeconds(animationDuration);
		// Passing false steps back one level but never closes the panel, even when the root item
		// was the one forged. The waiting flag clears only here, so a second click during the
		// animation is ignored.
		this.return_last(false);
		_isWaitingForResult = false;
	}

	/// <summary>
	/// The chain is left unchanged on failure; the click is simply allowed again.
	/// </summary>
	private void _OnForgingFailed() {
		_isWaitingForResult = false;
	}

	private void _OnClickCloseBtn(GameObject go) {
		Audio.PlayClickClose();
		Facade.Instance.SendNotification("STRENGTHEN_HIDE_FORGING_PANEL_REAL");
	}

	public void OnClickforegingBtn() {
		_OnClickForgingBtn(forgingBtn.gameObject);
	}

	/// <summary>
	/// Steps back to the previous item in the chain. When only the root is left, the panel closes
	/// only if ifClose is true.
	/// </summary>
	public void return_last(bool ifClose = true) {
		if(forgingEquipmentList.Count > 1)
			Pop(forgingEquipmentList.Count-2);
		else if(ifClose)
			_OnClickCloseBtn(null);
	}
	/// <summary>
	/// Checks run in this order: a pending request, an empty chain, whether the item is forgeable
	/// at all, coins, then materials. Only when all pass is the request sent and further clicks
	/// locked out.
	/// </summary>
	private void _OnClickForgingBtn(GameObject go) {

		if(_isWaitingForResult)
			return;
		if(forgingEquipmentList.Count <= 0)
			return;
		
		// For an item that cannot be forged, the button reads "return", so clicking it steps back
		// instead of forging.
		if(!ItemManager.instance.IsForgingAble(this.nowForgingItemSlot.observedItem)){
			this.return_last(true);
			return ;
		}
		if(!ItemManager.instance.IsForgingCostEnough(forgingEquipmentList[this.forgingEquipmentList.Count-1])) {
			// When coins are short, confirming the alert opens the coin exchange panel at
			// addCoinPositioin.
			GameObject alert = Pool.Get("GUI_Alert",Scene.Instance.uiLayer2D);
			Alert alertScript  = alert.GetComponent<Alert>();
            alertScript.SetAlertInfo(OTManager.Get("gold_not_enough"), delegate (){
                GameObject coin  =Pool.Get("GUI_ExchangeCoin", Scene.Instance.uiLayer2D);
                coin.transform.localPosition = addCoinPositioin;
            });
			return;
		}
		if(!ItemManager.instance.IsForgingMaterialsEnough(forgingEquipmentList[this.forgingEquipmentList.Count-1])) {
			Hint.Show(_materialNotEnough);
			return;
		}
		Facade.Instance.SendNotification("STRENGTHEN_FORGE", forgingEquipmentList[this.forgingEquipmentList.Count-1].id);
		// Set after sending. It is cleared by _OnForgingComplete (after the animation) or by
		// _OnForgingFailed.
		_isWaitingForResult = true;
	}
	
	private void _RegisterButtonEvents() {
		Pool.GetComponent<UIEventListener>(forgingBtn).onClick += _OnClickForgingBtn;
	}

	private void _RemoveButtonEvents() {
		Pool.GetComponent<UIEventListener>(forgingBtn).onClick -= _OnClickForgingBtn;
	}

	/// <summary>
	/// 更新正在强化的装备 [左边]
	/// </summary>
	private void _UpdateNowForgingItem() {
		int count = this.forgingEquipmentList.Count;
		if(count > 0) {
			if(this.nowForgingItemSlot == null)
				this.nowForgingItemSlot = new EquipmentItemSlot();
			// The last entry in the chain is always the item shown on the left and used for
			// forging.
			this.nowForgingItemSlot.Replace(this.forgingEquipmentList[this.forgingEquipmentList.Count - 1]);
			this.forgingEquipmentName.text = this.forgingEquipmentList[this.forgingEquipmentList.Count - 1].goods_name;
		}
	}
	/// <summary>
	/// 隐藏所有材料连线
	/// </summary>
	private void _HideAllLines() {
		foreach(GameObject go in this.lines)
			go.SetActive(false);
	}
	/// <summary>
	/// 更新装备强化面板右边：可强化，展示所需材料，点击 按钮可强化。
	///     不可强化，道具从哪里获得。
	/// </summary>
	private void _UpdateContent() {
		// A forgeable item shows its material list and the forge label. Any other item shows where
		// it drops and the return label.
		if(ItemManager.instance.IsForgingAble(nowForgingItemSlot.observedItem)) {
			_UpdateMaterials();
			goDropSection.SetActive(false);
			goForgingSection.SetActive(true);
			forgingBtnLabel.text = OTManager.Get("forging_forge");
		}
		else {
			goForgingSection.SetActive(false);
			goDropSection.SetActive(true);
			_UpdateDropContent();
			forgingBtnLabel.text = OTManager.Get("forging_return");
		}

	}
	/// <summary>
	/// 更新道具掉落
	/// </summary>
	private void _UpdateDropContent() {
		this.show.gameObject.SetActive(false);
		int[] dungeonLst = ItemManager.instance.GetGoodsEntity(this.nowForgingItemSlot.observedItem.id).dungeon;
		// With no dungeon sources, the hero-level text is shown in place of the drop list.
		if(dungeonLst.Length > 0) {
			this.dungepnPhalanx.gameObject.SetActive(true);
			this.show.gameObject.SetActive(false);
			this.dungepnPhalanx.Reset(dungeonLst.Length, 1, dungeonLst.Length);
			for(int i = 0; i < dungepnPhalanx.items.Count; i++)
				dungepnPhalanx.items[i].GetComponent<GoodsFromItem>().UpdateItem(dungeonLst[i]);
		}
		else {
			this.dungepnPhalanx.gameObject.SetActive(false);
			this.show.gameObject.SetActive(true);
		}

	}
	/// <summary>
	/// 更新强化所需材料条目
	/// </summary>
	private void _UpdateMaterials() {
		_HideAllLines();
		GoodsEntity ge = this.nowForgingItemSlot.observedItem;
		if(ge != null) {
			GoodsSpec[] materialsLst = ge.forgingMaterials;
			this._kindsOfMaterials = materialsLst.Length;
			if(_kindsOfMaterials > 0) {
				// lines holds one connector layout per material count, so the index is count - 1.
				// With more materials than lines, this index is out of range.
				lines[_kindsOfMaterials - 1].SetActive(true);
				//强化材料容器中心点
				float firstItemPoint = this.nowForgingItemSlot.transform.localPosition.x + this.nowForgingItemSprite.width / 2;
				//材料总宽度
				float goodsChainWidth = this.materialsSpace * this._kindsOfMaterials;
				float _wholeWidth1 = goodsChainWidth / 2;
				//第一个材料位置
				float firstPositionX = firstItemPoint - _wholeWidth1;

				this.materialItemsPhalanx.Reset(1, _kindsOfMaterials, _kindsOfMaterials);

				float addupSpace = 0;
				for(int i = 0; i < this.materialItemsPhalanx.items.Count; i++) {
					StrengthenMaterialSlot instance = (StrengthenMaterialSlot)materialItemsPhalanx.items[i].GetComponent<StrengthenMaterialSlot>();
					instance.gameObject.transform.localPosition = new Vector3{x =firstPositionX + addupSpace,
												y = materialItemsPhalanx.template.transform.localPosition.y,
												z = materialItemsPhalanx.template.transform.localPosition.z};
					addupSpace += materialsSpace;
					//更新材料图标。材料不是多个装备（当前装备素材的集合），对于制作材料来说是并行的，即每种都需要，数量有要求
					if(ItemManager.instance.GetGoods(materialsLst[i].goodsId)!= null)
						instance.Replace(ItemManager.instance.GetGoods(materialsLst[i].goodsId), materialsLst[i].num);
		 			else  //接口上，如果材料不是道具是装备【没有】，需要绘图显示任务
						instance.Replace(materialsLst[i].goodsId, materialsLst[i].num);
				}
			}
		}
	}
	/// <summary>
	/// 更新强化所需铜币数目
	/// </summary>
	private void _UpdateCost() {
		if(this.forgingEquipmentList.Count <= 0) {
			this.costLabel.text = string.Empty;
			return;
		}
		int currentCost = ItemManager.instance.GetForgingCost(this.forgingEquipmentList[this.forgingEquipmentList.Count-1]);
		// The cost turns red only when it is strictly greater than the player's coins; being
		// exactly equal counts as enough.
		string heroColor = (currentCost > PlayerManager.me.playerCoin) ? ForgingPanelReal.lackColor : string.Empty;
	
		this.costLabel.text = heroColor + currentCost;
	}
	
	/// <summary>
	/// 从左到右顺序显示当前装备锻造链，不显示当前在操作的装备 
	/// </summary>
	private void _UpdateForgingChain() {
		// One chain slot per entry. The last slot is marked selected and the one before it is
		// deselected, which matters after a push.
		this.forgingChain.Reset(1, this.forgingEquipmentList.Count, this.forgingEquipmentList.Count);
		for(int i = 0; i < this.forgingEquipmentList.Count; i++) {
			this.forgingChain.items[i].GetComponent<ForgingChainSlot>().UpdateContent(i, forgingEquipmentList[i]);
		}
		if(this.forgingEquipmentList.Count >= 2)
			this.forgingChain.items[forgingChain.items.Count-2].GetComponent<ForgingChainSlot>().CancelSelecting();
		// If the chain is empty, this index is -1.
		this.forgingChain.items[forgingChain.items.Count-1].GetComponent<ForgingChainSlot>().MakeSelected();
	}
	#endregion

	#region Public Methods
	/// <summary>
	/// Order matters. _UpdateContent reads nowForgingItemSlot, which _UpdateNowForgingItem
	/// refreshes first.
	/// </summary>
	public void UpdateContent() {
		_UpdateForgingChain();
		_UpdateNowForgingItem();
		_UpdateContent();
		_UpdateCost();
	}
	#endregion
}
