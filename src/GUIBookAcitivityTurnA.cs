/*
 * Fills the A side of an activity turn page: name, description, non-boss enemies in a phalanx
 * grid, and the boss in a separate BossItem. _Init counts its calls and only fills once the count
 * reaches INIT_LEVEL (2), so it needs both OnEnable and SetTurn, in either order. _Dispose clears
 * the turn and the counter on disable or destroy.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 活动关卡A页面
/// </summary>
public class GUIBookAcitivityTurnA : MonoBehaviour
{
    public const int INIT_LEVEL = 2;
    const int MAX_ENEMY_PER_ROW = 2;
    private Config.BookTurn _turn;

    /// <summary>
    /// 关卡名文本
    /// </summary>
    public UILabel txtLevelName;
    /// <summary>
    /// 关卡描述
    /// </summary>
    public UILabel txtLevelDes;

    int _initCount = 0;
    /// <summary>
    /// 碎片活动图片道具
    /// </summary>
    public Phalanx phalanx;
    /// <summary>
    /// 关卡Boss
    /// </summary>
    public EnemyItem BossItem;

    public BookProxy proxy
    {
        get { return PureMVC.Patterns.Facade.Instance.RetrieveProxy(BookProxy.NAME) as BookProxy; }
    }

    void OnEnable()
    {
        _Init();
    }

    void OnDisable()
    {
        _Dispose();
    }

    void OnDestroy()
    {
        _Dispose();
    }

    public void SetTurn(Config.BookTurn turn)
    {
        _turn = turn;
        _Init();
    }

    /// <summary>
    /// 初始化方法
    /// </summary>
    void _Init()
    {
        _initCount++;
        // The first of the two calls only counts; the second does the work.
        if (_initCount < INIT_LEVEL)
            return;
        if (_turn != null)
        {
            txtLevelName.text = _turn.turn.sname.ToString();
            txtLevelDes.text = _turn.turn.desc.ToString();
        }
        List<HeroDynamicData> heroDatas = new List<HeroDynamicData>();


        for (int i = 0; i < _turn.turn.order2.Count; i++)
        {
            heroDatas.Add(_turn.turn.order2[i]);
        }

        // Orders non-bosses before bosses; the relative order within each group is not guaranteed
        // by List.Sort.
        heroDatas.Sort((l, r) =>
        {
            if (l.isBoss == true && r.isBoss == false)
            {
                return 1;
            }
            else if (l.isBoss == false && r.isBoss == true)
            {
                return -1;
            }
            else
            {
                return 0;
            }
        });
        int count = 0;

            count = heroDatas.Count;
        
        HeroDynamicData boss = heroDatas.Find(t => t.isBoss);
        if (boss != null)
        {
            // Only the first boss is taken out and counted off; any further bosses stay in the
            // grid.
            count--;
            heroDatas.Remove(heroDatas.Find(t => t.isBoss));
        }

        // Caps the grid at two per row: 5 enemies give Reset(2, 2, 5), 1 gives Reset(1, 1, 1), and
        // 0 gives Reset(1, 0, 0).
        phalanx.Reset(count >= MAX_ENEMY_PER_ROW ? MAX_ENEMY_PER_ROW : 1, count >= MAX_ENEMY_PER_ROW ? MAX_ENEMY_PER_ROW : count, count);
        for (int i = 0; i < count; i++)
        {
            phalanx.items[i].GetComponent<EnemyItem>().SetEnemyItem(heroDatas[i],0);
        }

        if (boss != null)
        {
            BossItem.gameObject.SetActive(true);
            BossItem.SetEnemyItem(boss, 0);
        }
        else
        {
            BossItem.gameObject.SetActive(false);
        }
    }

    void _Dispose()
    {
        _turn = null;
        _initCount = 0;
    }
}
