/*
 * Shows one forging material as an icon with an "owned/needed" label. Replace(item, needNum)
 * colours the count red when too few are owned, then Attach sets the sprites. Replace(id, needNum)
 * first builds an ItemGoods from only a goods id for materials the player lacks. The inherited
 * one-argument Replace is sealed and throws, so every caller must pass a needed count. Move spawns
 * temporary sprite copies that tween to vec3To and fade to facadeAlpha, and clicking sends
 * "STRENGTHEN_PUSH_FORGING_ITEM" with the material's goods id.
 */
using UnityEngine;
using PureMVC.Patterns;
using System;

public class StrengthenMaterialSlot : ItemSlot {
	/// <summary>
	/// NGUI colour prefixes; "[-]" in the label ends the colour before the "/needed" part.
	/// </summary>
	public const string lackColor = "[FF0000]";
	public const string enoughColor = "[524646]";
	
	#region Inspector Properties
	public UILabel needNumLabel;
	public Vector3 vec3To;
	public GameObject goTo;
	public float facadeAlpha;
	#endregion
	#region Properties
	private ItemGoods _item;
	public override ItemGoods observedItem { get { return _item; } }
	#endregion
	#region Private Methods
	public void Start() {
		Pool.GetComponent<UIEventListener>(this).onClick += _OnClick;
	}
	public sealed override void Replace(ItemGoods item) {
		// Sealed and throwing so that a slot can only be filled with a needed count.
		throw new System.Exception();
	}
	#endregion

	#region Public Methods
	public void Replace(ItemGoods item, int needNum) {
		string needNumColor = StrengthenMaterialSlot.enoughColor;
		// For example, owning 2 with 5 needed gives "[FF0000]2[-][524646]/5".
		if(item != null && item.num < needNum)
			needNumColor = StrengthenMaterialSlot.lackColor;
		if(item != null)
			this.needNumLabel.text = needNumColor + item.num + "[-]" + "[524646]" + "/" + needNum.ToString();
		else
			this.needNumLabel.text = StrengthenMaterialSlot.lackColor + "[-]" + "[524646]" + "/0" + needNum.ToString();
		this.Attach(item);
	}

	public void Replace(int id, int needNum) {
		GoodsEntity ge = ItemManager.instance.GetGoodsEntity(id);
		ItemGoods item = new ItemGoods();
		// Only goodsId is set on the GoodsArray; its other fields keep their defaults.
		item.PackagingGoods(new NetProtocol.GoodsArray {goodsId = ge.id});
		Replace(item, needNum);
	}

	private void Attach(ItemGoods item) {
		if(item != null) {
			this._item = item;
			// Same chip-or-sliced choice as ForgingChainSlot, applied to this slot's own sprites.
			if(!string.IsNullOrEmpty(this._item.goodsEntity.part))
				UIUtil.SetChipSprite(this.imgIcon, this.imgBG, this.observedItem.goodsEntity.icon, this._item.goodsEntity.quality);
			else {
				this.imgIcon.spriteName = this._item.goodsEntity.icon;
				this.imgIcon.type = UIBasicSprite.Type.Sliced;
				this.imgBG.spriteName = "BG01";
				this.imgBG.color = ItemManager.instance.GetEquipColor(this._item.goodsEntity.quality);
			}
			this.imgPart.spriteName = this._item.goodsEntity.part;
		}
		else {
			this._item = null;
			this.imgIcon.spriteName = string.Empty;
			this.imgBG.spriteName = string.Empty;
		}
	}

	public void Move(float duration) {
		_MoveForeground(duration);
	}
	#endregion
	#region private
	private void _MoveForeground(float duration) {
		// Two fresh objects copy the background and icon sprites, so the real slot stays in place
		// while the copies fly.
		GameObject goForeground = new GameObject();
		GameObject goIcon = new GameObject();
		UISprite spriteForeground = goForeground.AddComponent<UISprite>();
		UISprite spriteIcon = goIcon.AddComponent<UISprite>();
		spriteForeground.spriteName = imgBG.spriteName;
		spriteForeground.type = imgBG.type;
		spriteForeground.atlas = imgBG.atlas;
		spriteForeground.height = imgBG.height;
		spriteForeground.width = imgBG.width;
		// Depth plus one draws each copy above the sprite it was copied from.
		spriteForeground.depth = imgBG.depth + 1;
		spriteForeground.fillDirection = imgBG.fillDirection;
		spriteForeground.fillAmount = imgBG.fillAmount;
		spriteForeground.color = imgBG.color;

		spriteIcon.spriteName = imgIcon.spriteName;
		spriteIcon.type = imgIcon.type;
		spriteIcon.atlas = imgIcon.atlas;
		spriteIcon.height = imgIcon.height;
		spriteIcon.width = imgIcon.width;
		spriteIcon.depth = imgIcon.depth + 1;
		spriteIcon.fillDirection = imgIcon.fillDirection;
		spriteIcon.fillAmount = imgIcon.fillAmount;
		spriteIcon.color = imgIcon.color;

		// Copies are parented to the slot's grandparent but take the slot's local position and
		// scale, so vec3To is read in the grandparent's local space.
		goForeground.transform.parent = gameObject.transform.parent.gameObject.transform.parent.gameObject.transform;
		goIcon.transform.parent = gameObject.transform.parent.gameObject.transform.parent.gameObject.transform;

		goForeground.transform.localScale = this.gameObject.transform.localScale;
		goIcon.transform.localScale = this.gameObject.transform.localScale;
		goForeground.transform.localPosition = this.gameObject.transform.localPosition;
		goIcon.transform.localPosition = this.gameObject.transform.localPosition;
		TweenPosition.Begin(goForeground, duration, this.vec3To);
		TweenPosition.Begin(goIcon, duration, this.vec3To);
		TweenAlpha.Begin(goForeground, duration, this.facadeAlpha);
		TweenAlpha.Begin(goIcon, duration, this.facadeAlpha);

		// Each copy is destroyed once the tween duration has passed.
		GameObject.Destroy(goForeground, duration);
		GameObject.Destroy(goIcon, duration);
	}

	private void _MoveIcon() {
		return;
	}

	private void _OnClick(GameObject go) {
		Facade.Instance.SendNotification("STRENGTHEN_PUSH_FORGING_ITEM", this.observedItem.goodsEntity.id);
	}
	#endregion
}
