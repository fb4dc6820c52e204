/*
 * ScriptableObject describing one stage. It holds display text, up to three enemy waves, reward
 * lists, maxTimes and canRepeate, vit costs, hero exp, backgrounds, music and per-wave energy
 * arrays. orders is built lazily on first read from the non-empty wave lists and then cached, so
 * later edits to order0 through order2 are not reflected. itemRewards caches the Item-type rewards
 * the same way.
 */
using UnityEngine;
using System.Collections.Generic;

public class Turn : ScriptableObject
{
    public string sname;
    public string desc;
	public string icon;
	
	public List<HeroDynamicData> order0;
	public List<HeroDynamicData> order1;
	public List<HeroDynamicData> order2;
	
	private List<List<HeroDynamicData>> _orders;
	public List<List<HeroDynamicData>> orders
	{
		get
		{
			// Null or empty waves are skipped, so orders[1] is order2 when order1 is empty.
			if (_orders == null)
			{
				_orders = new List<List<HeroDynamicData>>();
				if (order0 != null && order0.Count > 0)
				{
					_orders.Add(order0);
				}
				if (order1 != null && order1.Count > 0)
				{
					_orders.Add(order1);
				}
				if (order2 != null && order2.Count > 0)
				{
					_orders.Add(order2);
				}
			}
			
			return _orders;
		}
	}

	public List<TurnReward> rewards;
    public List<TurnReward> wipeRewards;
    public AllTurnReward otherRewards;
    private List<TurnReward> _itemRewards;
    public List<TurnReward> itemRewards
    {
        get 
        {
            if (_itemRewards == null)
            {
                // rewards must be non-null on first access, because FindAll is called on it
                // directly.
                _itemRewards = rewards.FindAll(r => r.itemType == TurnReward.Type.Item);
            }
            return _itemRewards;
        }
    }

    public int maxTimes;
    public bool canRepeate;

    public int vit;
    public int lose_vit;

	public int heroExp;
	
	public string[] bgs;

    public string[] musics;

	public int[] order0Energy;
	public int[] order1Energy;
    public int[] order2Energy;
}
