/*
 * Shows one entry of the forging chain: a quality background, an icon and a part sprite, plus a
 * selection marker. UpdateContent remembers the entry's index in the chain. Clicking the slot
 * sends "STRENGTHEN_POP_FORGING_ITEM" carrying that index.
 */
using UnityEngine;
using PureMVC.Patterns;

public class ForgingChainSlot : MonoBehaviour {
	#region Inspector Properties
	public UISprite spriteForeground;
	public UISprite spriteIcon;
	public UISprite spritePart;
	public UISprite spriteSelectingIcon;
	#endregion
	#region Properties
	private int _index;
	#endregion

	#region Private Methods
	void Start() {
		// The click handler attached here is detached in OnDestroy, so a destroyed slot sends no
		// more notifications.
		Pool.GetComponent<UIEventListener>(this).onClick += _OnClickSelf;
	}

	void OnDestroy() {
		JZLog.Log("Forging Chain Slot Destroyed!");
		Pool.GetComponent<UIEventListener>(this).onClick -= _OnClickSelf;
	}
	#endregion

	#region Public Methods
	public void UpdateContent(int idx, GoodsEntity entity) {
		_index = idx;
		// Goods with a part name are drawn as chips through UIUtil. All other goods get a sliced
		// "BG01" background tinted by quality colour.
		if(!string.IsNullOrEmpty(entity.part))
			UIUtil.SetChipSprite(this.spriteIcon, this.spriteForeground, entity.icon, entity.quality);
		else {
			this.spriteIcon.spriteName = entity.icon;
			this.spriteForeground.type = UIBasicSprite.Type.Sliced;
			this.spriteForeground.spriteName = "BG01";
			this.spriteForeground.color = ItemManager.instance.GetEquipColor(entity.quality);
		}
		this.spritePart.spriteName = entity.part;
	}

	public void MakeSelected() {
		this.spriteSelectingIcon.gameObject.SetActive(true);
	}

	public void CancelSelecting() {
		this.spriteSelectingIcon.gameObject.SetActive(false);
	}
	#endregion

	#region Event Handler
	private void _OnClickSelf(GameObject go) {
		JZLog.Log("clicked forging chain item: " + _index);
		Facade.Instance.SendNotification("STRENGTHEN_POP_FORGING_ITEM", _index);
	}
	#endregion
}
