/*
 * Caches each shop's goods list as the server sends it. Protocol 15513 delivers one shop's items
 * with its update time and refresh count; the handler refills the list kept for that shop type and
 * dispatches UPDATE_DIAMONDSHOP for the Recharge shop or UPDATE_SHOP for any other.
 * GetShopGoodsList hands out those cached lists, and GetCommodityById searches the static
 * commodity template.
 */
using System.Collections.Generic;
using JZWLEngine.Managers;
using NetProtocol;
using JZWLEngine.Net.Protocol;
using UnityEngine;


        public class ShopGoodsManager
        {
            /// <summary>
            /// 商品刷新
            /// </summary>
            public const string UPDATE_SHOP = "UPDATE_SHOP";
            public const string UPDATE_DIAMONDSHOP = "UPDATE_DIAMONDSHOP";
            public const string UPDATE_EXCHANGE = "UPDATE_COINEXCHANGE";
            /// <summary>
            /// 关闭金币兑换面板
            /// </summary>
            public const string CLOSE_COIN_EXCHANGE_PANEL = "CLOSE_COIN_EXCHANGE_PANEL";

            #region 字段
            /// <summary>
            /// 商店更新时间
            /// </summary>
            int m_iUpdateTime;
            /// <summary>
            /// 已刷新次数
            /// </summary>
            int m_iRefreshNum;
            #endregion

            #region 构造
            public ShopGoodsManager()
            {
                if (_instance != null)
                {
                    throw new UnityException("Error: Please use instance to get ItemManager.");
                }
            }
            #endregion

            #region 类

            /// <summary>
            /// One list per shop type, created on the first message for that type and reused
            /// afterwards.
            /// </summary>
            private Dictionary<ShopCommodity.ShopType, List<ShopCommodityItem>> _shopGoodsDictionary = new Dictionary<ShopCommodity.ShopType, List<ShopCommodityItem>>();
            private static ShopGoodsManager _instance = new ShopGoodsManager();

            public static ShopGoodsManager instance
            {
                get { return _instance; }
            }

			public void Init()
			{
				InitTpl();
				ProtocolManager.AddListener<PtAction<ShopCommodityList>>(15513, _OnGetItemInfoComplete);
			}

			public void InitTpl()
			{

			}

	        private void _OnGetItemInfoComplete(int errCode, ShopCommodityList down = null)
			{
				if (errCode == 0)
				{
				    int commodityLenght = down.Item.Length;
				    // These two fields are shared by all shops, so they hold the values from
				    // whichever shop type was received last.
				    m_iUpdateTime = down.updateTime;
				    m_iRefreshNum = down.RefreshNum;

                    List<ShopCommodityItem> commodityList;
				    ShopCommodity.ShopType type = (ShopCommodity.ShopType) down.shopType;

				    if (_shopGoodsDictionary.ContainsKey(type))
                        commodityList = _shopGoodsDictionary[type];
                    else
                    {
                        _shopGoodsDictionary.Add(type, new List<ShopCommodityItem>());
                        commodityList = _shopGoodsDictionary[type];
                    }

                    // Clearing and refilling the same list means a list returned earlier by
                    // GetShopGoodsList shows the new contents rather than a snapshot.
                    commodityList.Clear();

				    foreach (var itemInfo in down.Item)
				    {
				        commodityList.Add(itemInfo);
				    }

				    switch (type)
				    {
				        case ShopCommodity.ShopType.Recharge:
				            EventManager.instance.DispatchEvent(instance, UPDATE_DIAMONDSHOP);
				            break;
				        default:
				            EventManager.instance.DispatchEvent(instance, UPDATE_SHOP);
				            break;
				    }
				}
			}

		    public List<ShopCommodityItem> GetShopGoodsList(ShopCommodity.ShopType shopType)
		    {
		        List<ShopCommodityItem> itemList = null;
		        // Returns null for a shop type whose list has not arrived yet.
		        if (_shopGoodsDictionary.TryGetValue(shopType, out itemList))
		        {
		            return itemList;
		        }
		        else
		        {
		            return null;
		        }
		    }

		    public int UpdateTime
		    {
		        get { return m_iUpdateTime; }
		    }

		    public int RefreshNum
		    {
		        get { return m_iRefreshNum; }
		    }

		    public ShopCommodity GetCommodityById(long commodityId)
		    {
		        // Linear scan of the template; returns the first matching commodity, or null if
		        // none matches.
		        foreach (ShopCommodity tplItem in TPLManager.instance.shopCommodityTplItems)
		        {
		            if (tplItem.commodity_id == commodityId)
		                return tplItem;
		        }
		        return null;
		    }
		    #endregion

  }
