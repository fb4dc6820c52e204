/*
 * Maps shop ids to store product ids and back, using the ProductIdTpl resource that Init loads.
 * GetProductID picks the column for the requested ProductType; GetCommodityIdFromProductID
 * searches the matching column for a product id and returns the owning shopId, or -1 when nothing
 * matches.
 */
using System;
using System.Collections.Generic;
using JZWLEngine.Managers;
using UnityEngine;


    public class ShopProductIdManager
    {
        public enum ProductType
        {
            lorvara_googleplay = 0,
            lorvara_appstore = 1,
            lj_appstore = 2,
            lorvara_web = 3,
            in_app = 4,
        }

        public List<ProductIdTplItem> shopProductIdList = new List<ProductIdTplItem>();

        private static ShopProductIdManager _instance = null;

        public static ShopProductIdManager instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ShopProductIdManager();
                }
                return _instance;
            }
        }

        public void Init()
        {
            ProductIdTpl tpl = Resourcer.Get<ProductIdTpl>("TPL", "ProductIdTpl");
            // Appends rather than replaces, so the rows are added once per Init call.
            shopProductIdList.AddRange(tpl.tpls);
        }

        public string GetProductID(int id, ProductType productType)
        {
            string productId = string.Empty;
            // Takes the first row whose shopId matches.
            var currItem = shopProductIdList.Find(it => it.shopId == id);
            switch (productType)
            {
                case ProductType.lorvara_appstore:
                    productId = currItem.lorvara_appstore;
                    break;
                case ProductType.lorvara_googleplay:
                    productId = currItem.lorvara_googleplay;
                    break;
                case ProductType.lj_appstore:
                    productId = currItem.lj_appstore;
                    break;
                case ProductType.lorvara_web:
                    productId = currItem.lorvara_web;
                    break;
                // in_app has no column here, so it lands in this branch: the miss is logged and an
                // empty string returned.
                default:
                    JZLog.Log("ProductType no find !!!");
                    break;
            }
            return productId;
        }

        public int GetCommodityIdFromProductID(string proudctId, ProductType productType)
        {
            ProductIdTplItem idItem;
            switch (productType)
            {
                case ProductType.lorvara_appstore:
                    idItem = shopProductIdList.Find(it => it.lorvara_appstore == proudctId);
                    break;
                case ProductType.lorvara_googleplay:
                    idItem = shopProductIdList.Find(it => it.lorvara_googleplay == proudctId);
                    break;
                case ProductType.in_app:
                    // in_app returns the product id itself parsed as an integer, e.g. "42" gives
                    // 42; Int32.Parse throws FormatException on text that is not a number.
                    return Int32.Parse(proudctId);
                // lj_appstore and lorvara_web are not reverse-mapped and end up as -1.
                default:
                    idItem = null;
                    break;
            }
            if (idItem == null)
            {
                return -1;
            }
            return idItem.shopId;
        }

    }
