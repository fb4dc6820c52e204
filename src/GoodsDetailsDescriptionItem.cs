/*
 * Fills one section of a goods-details panel with a row of entries built from a list of ids. Type
 * 1 treats the ids as goods ids, and other types treat them as dungeon turn ids; an empty list
 * shows the empty label instead of entries.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using JZWLEngine;
using JZWLEngine.Managers;

public class GoodsDetailsDescriptionItem : MonoBehaviour
{
    public UISprite iconSprite;
    public UILabel nameLabel;
    public PhalanxBox ph;
    public UILabel labelEmpty;

    public void UpdateContent(List<int> eq, int type)
    {
        ph.Reset(eq.Count, 1, eq.Count);
        labelEmpty.gameObject.SetActive(false);
        if (eq.Count > 0)
        {
            for (int i = 0; i < eq.Count; i++)
            {

                if (type == 1) //装备
                {
                    int num = eq[i];
                    GoodsEntity entity = ItemManager.instance.GetGoodsEntity(num);

                    ph.items[i].GetComponent<GoodsItem>().UpdateContent(entity.icon.ToString(), entity.goods_name, entity.quality, type);
                }
                else if (eq.Count > 0) //副本
                {
                    // Every turn entry uses the icon "1001" and quality 1, and elite turns get a
                    // localized suffix after the name.
                    Config.BookTurn bt = BookManager.instance.GetBookTurn(eq[i]);
                    string difficult = bt.type == DotaType.Elite ? "(" + OTManager.Get("Hero_elite") + ")" : string.Empty;
                    ph.items[i].GetComponent<GoodsItem>().UpdateContent(1001.ToString(), bt.turn.sname + difficult, 1, type);
                }
                else
                {
                    labelEmpty.gameObject.SetActive(true);
                }
            }
        }
        else
        {
            labelEmpty.gameObject.SetActive(true);
        }
    }
}
