/*
 * Panel that shows the results of a sweep. UpdateContent fills one row per sweep and merges the
 * extra rewards from all sweeps by item id and type into a second grid. It then starts a coroutine
 * that reveals the rows one by one with scale tweens, centering the scroll view on each, and
 * afterwards shows the extra rewards, the completion stamp and the close button. The first _Init
 * only sets initFinish; each later _Init shows everything at once in its final layout. Closing
 * sends BOOK_UPDATE, hides each row's no-reward notice and recycles the panel to the pool.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using JZWLEngine.Managers;
using System;
using NetProtocol;
using PureMVC.Interfaces;
using PureMVC.Patterns;

/// <summary>
/// 扫荡战斗关卡弹出界面
/// </summary>
public class WipeCopyDotaReward : Panel
{
    public Phalanx phalanxWipe;
    public Phalanx phalanxItem;
    public Transform otherContainer;
    public UISprite imgWipeComplete;
    public UIButton btnClose;

    private Vector3 _otherContainerPosition;
    private Vector3 _touchSize;
    private Vector3 _touchCenter;
    private Vector3 _phalanxWipeLocalpositionInit; //物品中奖时回复主container原位置
    private float _uiScrollViewLocalPosition_Init_Y;
    public UIScrollView uiScrollView;
    public UICenterOnChild uiCenterOnChild;
    public bool initFinish = false;



    /// <summary>
    /// 每个关卡中奖时间间隔
    /// </summary>
    public float showInterval = 0.5f;

    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(btnClose).onClick += _OnClickBtnClose;
        uiScrollView.ResetPosition();
        // This assumes an earlier UpdateContent has already built the rows, and shows them without
        // animation.
        if (initFinish)
        {
            otherContainer.gameObject.SetActive(true);
            phalanxWipe.items.ForEach(item =>
            {
                item.SetActive(true);
            });
            phalanxItem.items.ForEach(item =>
            {
                item.SetActive(true);
            });
            btnClose.gameObject.SetActive(true);
            imgWipeComplete.transform.localScale = Vector3.one;
            
            // The extra-rewards container sits 143 units below the last sweep row, at x 0 here and
            // at x 161 after the animation.
            if (phalanxWipe.items.Count != 0)
                otherContainer.transform.localPosition = new Vector3(0, phalanxWipe.items[phalanxWipe.items.Count - 1].transform.localPosition.y - 143, phalanxWipe.items[phalanxWipe.items.Count-1].transform.localPosition.z);
        }
        initFinish = true;
    }

    void _OnClickBtnClose(GameObject go)
    {
        Facade.Instance.SendNotification("BOOK_UPDATE");

        for (int i = 0; i < phalanxWipe.items.Count; i++)
        {
            // The notices are hidden before recycling so that a reused panel starts without them.
            phalanxWipe.items[i].GetComponent<WipeItem>().goNoRewardNotice.SetActive(false);
        }
        Pool.Recycle(gameObject);
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(btnClose).onClick -= _OnClickBtnClose;
        uiScrollView.ResetPosition();
        base._Dispose();
    }

    /// <summary>
    /// 更新面板信息
    /// </summary>
    /// <param name="data"></param>
    public void UpdateContent(Wipe_copyDown[] data)
    {
        // The close button stays hidden until the reveal coroutine finishes.
        btnClose.gameObject.SetActive(false);
        int i = 0;

        //其他奖励合集
        List<Wipe_other_reward> otherReward = new List<Wipe_other_reward>();

        //显示扫荡
        phalanxWipe.Reset(data.Length, 1, data.Length);
        phalanxWipe.items.ForEach(item =>
        {
            item.SetActive(false);
        });

        // Each row receives its own sweep's rewards and the 1-based sweep number.
        for (i = 0; i < data.Length; i++)
        {
            //合并物品
            Wipe_other_reward[] other = data[i].wipe_other_reward;

            for (int j = 0; j < other.Length; j++)
            {
                // The first occurrence from data is itself added to the list, and its count grows
                // as matches are found. For example, two sweeps that each give 3 of the same item
                // produce one entry with a count of 6, and the input's first entry changes with
                // it.
                Wipe_other_reward temp = otherReward.Find(o => o.item_id == other[j].item_id && o.type == other[j].type);
                if (temp != null)
                {
                    temp.count += other[j].count;
                }
                else
                {
                    otherReward.Add(other[j]);
                }
            }

            //每次扫荡奖励
            phalanxWipe.Get<WipeItem>(i).UpdateContent(new List<Wipe_reward>(data[i].wipe_reward), i + 1);

        }



        otherContainer.gameObject.SetActive(false);
        // Lays out one row with one column per merged reward.
        phalanxItem.Reset(1, otherReward.Count, otherReward.Count);
        for (i = 0; i < otherReward.Count; i++)
        {
            phalanxItem.Get<ImageIcon>(i).UpdateContent(otherReward[i].item_id, otherReward[i].count);
        }


        StartCoroutine(ShowWipeReward());
    }

    private IEnumerator ShowWipeReward()
    {
        //先隐藏所有奖品
        for (int i = 0; i < phalanxWipe.items.Count; i++)
        {
            phalanxWipe.items[i].SetActive(false);
        }

        // Waiting a short moment gives the hidden rows a frame before the first one appears.
        yield return new WaitForSeconds(0.1f);

        //逐个显示，隔0.4s播放动画
        for (int i = 0; i < phalanxWipe.items.Count; i++)
        {
            //显示并播放放大动画0.4s
            phalanxWipe.items[i].SetActive(true);
            // Each row starts at near-zero scale and tweens to full size over 0.4 seconds.
            phalanxWipe.items[i].transform.localScale = Vector3.one * 0.001f;
            iTween.ScaleTo(phalanxWipe.items[i].gameObject, Vector3.one, 0.4f);

            // Row 0 appears without an extra wait. Later rows wait 0.4 seconds, which lets their
            // tween from the previous pass run. Every row then waits another 0.4 seconds.
            if (i != 0)
                yield return new WaitForSeconds(0.4f);


            // From the second row on, the scroll view centers on the row being shown.
            if (i >= 1)
            {
                uiCenterOnChild.enabled = true;
                uiCenterOnChild.CenterOnCustom(phalanxWipe.items[i].transform, 0.52f);
            }

            yield return new WaitForSeconds(0.4f);
            if (i + 1 < phalanxWipe.items.Count)
            {
                // This starts the next row's tween early. The next pass reactivates the row and
                // shrinks it again before restarting the tween.
                phalanxWipe.items[i + 1].transform.localScale = Vector3.one * 0.001f;
                iTween.ScaleTo(phalanxWipe.items[i + 1].gameObject, Vector3.one, 0.4f);
            }
        }
        // 显示
        //先将其他奖励缩放显示
        otherContainer.gameObject.SetActive(true);
        // Reparenting makes the container's local position relative to the rows, placing it below
        // the last one.
        otherContainer.transform.parent = phalanxWipe.transform;
        otherContainer.transform.localScale = Vector3.one * 0.001f;
        iTween.ScaleTo(otherContainer.gameObject, Vector3.one, 0.4f);
        if (phalanxWipe.items.Count != 0)
            otherContainer.transform.localPosition = new Vector3(161, phalanxWipe.items[phalanxWipe.items.Count - 1].transform.localPosition.y - 143, phalanxWipe.items[phalanxWipe.items.Count - 1].transform.localPosition.z);
        //执行开战斗包特效动画
        imgWipeComplete.transform.localScale = Vector3.one * 3f;
        iTween.ScaleTo(imgWipeComplete.gameObject, Vector3.one, 0.4f);
        // Turning centering off lets the user scroll freely once the reveal is done.
        uiCenterOnChild.enabled = false;
        btnClose.gameObject.SetActive(true);
        yield return new WaitForSeconds(1f);

        uiScrollView.restrictWithinPanel = true;
        if(MysteryShopTimeManager.Instance.FindMysteryShop)
        {
            // The flag is cleared before the alert opens, so the prompt appears once. Confirming
            // it sends SHOW_SHOP for the mystery shop.
            MysteryShopTimeManager.Instance.FindMysteryShop = false;
            Pool.Get("GUI_Alert", Scene.Instance.uiLayer2D, null).GetComponent<Alert>().SetAlertInfo(OTManager.Get("copy_whether_go_to_mysteryshop"), () =>
            {
                Facade.Instance.SendNotification("SHOW_SHOP", ShopCommodity.ShopType.Mystery);
            }, null);
        }
    }
}
