/*
 * Animates one dropped reward, gold or goods. The static list of live droppers lets PickUpAll and
 * RemoveAll act on all of them. Drop registers the object and runs a fall with a sideways drift.
 * Gold then bounces dropCount times and picks itself up, while goods wait for a click. _PickUp may
 * show the picked goods icon, and _DoDisappear flies the object to pickupedPos, adds it to the
 * DotaProxy totals and recycles it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PureMVC.Patterns;

public class ItemRewardDroper : MonoBehaviour
{
	const int DEFALT_WIDTH = 70;

	[System.NonSerialized]
	public int shiftCount = 0;
	[System.NonSerialized]
	public Vector3 pickupedPos;

	public float intervalBetweenPicker = .2f;
	public UISprite rewardIcon;
	public UISprite imgRewaedGoodsIcon; //背包图标;
	public UISprite imgRewardGoodsBg;
	public UISprite imgRewardPart;//物品类型图标;
	public float dropTime = .5f;//坠落时间
	public float pickupTime = .5f;//捡取时间
	public Vector3 stayOffset = new Vector3(100, -100, 0);//停留偏移

	// 一般不需要修改
	public int rewardCount;
	public PickUpType type;
	public int paddingRight = 200;
	public int marginRight = 50;
	public int dropCount = 2;


	public GameObject textureLightObj;
	bool _canPickup;
	bool _isPicking;

	/// <summary>
	/// Shared by all droppers. _pickedItemCount is the running index into the battle's item
	/// rewards, and only RemoveAll resets it.
	/// </summary>
	static List<ItemRewardDroper> _allDroper = new List<ItemRewardDroper>();
	static int _pickedItemCount = 0;

	/// <summary>
	/// Each call appends this object to the shared list; OnDestroy and RemoveAll take it out.
	/// </summary>
	public void Drop()
	{
		_allDroper.Add(this);
		_canPickup = false;
		_isPicking = false;
		StartCoroutine(_DoDrop());
	}

	IEnumerator _DoDrop()
	{
		var time = 0f;
		var homePos = transform.localPosition;
		var toPos = homePos + stayOffset;
		// The drop spreads sideways by shiftCount icon widths plus a random amount of up to one
		// width either way.
		float width = rewardIcon == null ? DEFALT_WIDTH : rewardIcon.width;
		toPos.x += shiftCount * width;

		// 在横坐标方向增加一点随机
		toPos.x += Random.Range(-width, width);

		var v = homePos;

		var vx = toPos.x - homePos.x;
		var vy = toPos.y - homePos.y;

		// The fall follows y = home + a·t², so y reaches the target at t = dropTime. With a y
		// offset of -100 and dropTime 0.5, a is -400, and at t = 0.25 the drop has gone 25 down.
		var a = vy / Mathf.Pow(dropTime, 2);
		bool isReturn = false;
		while (time < dropTime && !_isPicking)
		{
			yield return null;
			time += Time.deltaTime;
			v.x = Mathf.Lerp(homePos.x, toPos.x, time / dropTime);
			// Past half the usable screen width, x is mirrored back, and isReturn makes later
			// bounces go the other way.
			if (v.x > (AspectUtility.screenWidth - DEFALT_WIDTH) / 2)
			{
				isReturn = true;
				v.x = AspectUtility.screenWidth - DEFALT_WIDTH - v.x;
			}
			v.y = homePos.y + a * Mathf.Pow(time, 2);
			transform.localPosition = v;
		}

		_canPickup = true;

		yield return null;

		// Gold cannot be clicked; it bounces and then picks itself up.
		if (type == PickUpType.Gold)
		{
			// 金币多次弹跳一段微小位移增加动态提示
			_canPickup = false;
			int count = 0;
			StartCoroutine(DropAgain(gameObject, isReturn, count, stayOffset.y));
		}
	}
	IEnumerator DropAgain(GameObject go, bool isReturn, int count, float y)
	{
		count++;
		var time = 0f;
		var homePos = Vector3.zero;
		var toPos = Vector3.zero;
		var v = Vector3.zero;
		toPos = go.transform.localPosition;
		toPos.x = (toPos.x) + (isReturn ? -0.5f : 0.5f) * stayOffset.x;
		var distance = Vector3.Distance(go.transform.localPosition, toPos);
		homePos = go.transform.localPosition;
		var mid = homePos;
		mid.x = (mid.x) + (isReturn ? -0.5f : 0.5f) * distance;
		// Each bounce rises by half the previous height. A first height of 100 gives 50, and the
		// next call receives 50 and gives 25. With dropTime 0.5, sin(2πt) goes up and comes back
		// to about zero.
		mid.y = 0.5f * Mathf.Abs(y);
		v = homePos;
		time = 0f;

		while (time < dropTime)
		{
			yield return null;
			time += Time.deltaTime;
			v.x = Mathf.Lerp(homePos.x, toPos.x, time / dropTime);
			if (v.x > (UnityEngine.Screen.currentResolution.width - DEFALT_WIDTH) / 2)
			{
				v.x = UnityEngine.Screen.currentResolution.width - DEFALT_WIDTH - v.x;
			}
			v.y = homePos.y + Mathf.Sin(2 * Mathf.PI * time) * mid.y;
			go.transform.localPosition = v;
		}

		// count starts at 1 on the first bounce, so a dropCount of 2 gives two bounces before the
		// automatic pickup.
		if (count < dropCount)
		{
			yield return StartCoroutine(DropAgain(go, isReturn, count, mid.y));
		}
		else
		{
			_PickUp();
		}

	}

	void OnClick()
	{
		if (_canPickup)
		{
			_canPickup = false;
			_PickUp(false);
		}
	}

	/// <summary>
	/// Uses the list index to stagger the pickups, so the one at index 3 waits 3 ×
	/// intervalBetweenPicker.
	/// </summary>
	public static void PickUpAll()
	{
		for (int i = 0; i < _allDroper.Count; i++)
		{
			if (_allDroper[i]._canPickup)
			{
				_allDroper[i]._canPickup = false;
				_allDroper[i]._PickUp(true, i);
			}
		}
	}
	public static int GetPickUpNum()
	{
		int num = 0;
		for (int i = 0; i < _allDroper.Count; i++)
		{
			if (_allDroper[i]._canPickup)
			{
				num++;
			}
		}
		return num;
	}

	/// <summary>
	/// On a manual click of a goods drop, this shows which item was picked before the fly-away.
	/// Automatic pickups skip the icon.
	/// </summary>
	void _PickUp(bool IsAutoPickUp = true, int index = 0)
	{

		DotaProxy proxy = Facade.Instance.RetrieveProxy(DotaProxy.NAME) as DotaProxy;
		switch (type)
		{
			case PickUpType.Goods:
				if (!IsAutoPickUp && rewardIcon != null)
				{
					rewardIcon.gameObject.SetActive(false);
					try
					{
						int sum = 0;
						int id = 0;
						int currNum = 0;
						// Walks the type 3 rewards, adding up their counts until the sum passes
						// _pickedItemCount. With A×2 then B×1, picks 0 and 1 show A and pick 2
						// shows B. Any exception from the lookup is only logged.
						while (sum <= _pickedItemCount)
						{
							if (proxy.data.rewards[currNum].type == 3)
							{
								sum += proxy.data.rewards[currNum].count;
								id = proxy.data.rewards[currNum].item_id;
							}
							currNum++;
						}
						if (id > 0)
						{
							_pickedItemCount++;
							var goodsEntity = ItemManager.instance.GetGoodsEntity(id);
							imgRewardGoodsBg.gameObject.SetActive(true);
							imgRewaedGoodsIcon.gameObject.SetActive(true);
							if (!string.IsNullOrEmpty(goodsEntity.part))
							{
								UIUtil.SetChipSprite(imgRewaedGoodsIcon, imgRewardGoodsBg, goodsEntity.icon, goodsEntity.quality);
								imgRewardPart.gameObject.SetActive(true);
								imgRewardPart.spriteName = goodsEntity.part;
							}
							else
							{
								imgRewaedGoodsIcon.spriteName = goodsEntity.icon;
								imgRewardGoodsBg.spriteName = "BG01";
								imgRewardGoodsBg.color = ItemManager.instance.GetEquipColor(goodsEntity.quality);
								imgRewardPart.gameObject.SetActive(false);
							}
						}
					}
					catch (System.Exception ex)
					{
						JZLog.Log("_PickUp" + ex);
					}
				}
				break;
			case PickUpType.Gold:
				break;
		}
		StartCoroutine(_DoDisappear(index * intervalBetweenPicker));
	}

	IEnumerator _DoDisappear(float delay = 0)
	{

		// 多个拾取物依次消失
		if (delay > 0)
		{
			yield return new WaitForSeconds(delay);
		}
		// Setting this stops any _DoDrop loop that is still running, so a staggered pickup takes
		// over the object's movement.
		_isPicking = true;

		yield return null;

		var time = 0f;
		var homePos = transform.localPosition;
		var toPos = pickupedPos;

		while (time < pickupTime)
		{
			yield return null;
			time += Time.deltaTime;
			transform.localPosition = Vector3.Lerp(homePos, toPos, time / pickupTime);
			// The scale lerps from its current value each frame, so it nears 0.5 faster than the
			// position does.
			transform.localScale = Vector3.Lerp(transform.localScale, Vector3.one * 0.5f, time / pickupTime);
		}

		_isPicking = false;

		DotaProxy proxy = Facade.Instance.RetrieveProxy(DotaProxy.NAME) as DotaProxy;

		switch (type)
		{
			case PickUpType.Goods:
				proxy.pickupedItem++;
				break;
			case PickUpType.Gold:
				proxy.pickupedCoin += rewardCount;
				break;
		}
		Pool.Recycle(gameObject);
	}
	public static void RemoveAll()
	{

		// Runs backwards so that RemoveAt does not skip entries.
		for (int i = _allDroper.Count - 1; i >= 0; i--)
		{
			Pool.Recycle(_allDroper[i].gameObject);
			_allDroper.RemoveAt(i);
		}

		_pickedItemCount = 0;
	}

	void OnDestroy()
	{
		_allDroper.Remove(this);
	}

	/// <summary>
	/// Spins the light object by 5 degrees each frame.
	/// </summary>
	void Update()
	{
		if (null != textureLightObj)
			textureLightObj.transform.Rotate(Vector3.forward * 5f);
	}
}
