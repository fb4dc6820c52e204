/*
 * Shows one turn of a book: its name, its description and the enemy lineup, with the boss in its
 * own slot. OnEnable and SetTurn each call _Init, and only the second call since the last dispose
 * draws, so both must run before anything shows. Disabling or destroying the object resets the
 * turn and the counter.
 */
using System;
using System.Collections.Generic;
using Config;
using JZWLEngine.Managers;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;


using NetProtocol;

public class GUIBookTurnA : MonoBehaviour
{
    #region Inspector

    public UILabel name;
    public UILabel introduce;
    public UISprite pic;
    #endregion
    #region Fields
    // instance
    Config.BookTurn _turn;

    // level
    private int _initCount;
    public const int INIT_LEVEL = 2;
    #endregion
    #region MonoBehaviour
    void OnEnable()
    {
        _Init();
    }

    private void OnClickElite(GameObject go)
    {
        Facade.Instance.SendNotification("BOOK_UPDATE_ELITE");
    }

    private void OnClickOrdinary(GameObject go)
    {
        Facade.Instance.SendNotification("BOOK_UPDATE_ORDINARY");
    }
    #endregion
    #region Attributes
    public BookProxy proxy
    {
        get
        {
            return Facade.Instance.RetrieveProxy(BookProxy.NAME) as BookProxy;
        }
    }
    #endregion
    #region Methods
    public Phalanx phalanx;
    const int MAX_ENEMY_PER_ROW = 2;
    public EnemyItem bossItem;
    public void SetTurn(Config.BookTurn turn)
    {
        _turn = turn;

        _Init();
    }

    private void _Init()
    {
        // Counter gate: the first call returns early.
        _initCount++;
        if (_initCount < INIT_LEVEL)
        {
            return;
        }

        if (_turn != null)
        {
            name.text = _turn.turn.sname.ToString();
            introduce.text = _turn.turn.desc.ToString();
        }

        // Copies order2 into a new list, so sorting it and removing the boss leave the turn's own
        // list unchanged.
        List<HeroDynamicData> enemyInfoList = new List<HeroDynamicData>();
        for (int i = 0; i < _turn.turn.order2.Count; i++)
        {
            enemyInfoList.Add(_turn.turn.order2[i]);
        }

        // Orders non-boss entries before bosses.
        enemyInfoList.Sort((l, r) =>
        {
            if (l.isBoss && !r.isBoss)
            {
                return 1;
            }
            else if (!l.isBoss && r.isBoss)
            {
                return -1;
            }

            return 0;
        });

        var enemyCount = 0;

        enemyCount = enemyInfoList.Count;

        HeroDynamicData boss = enemyInfoList.Find(item => item.isBoss);

        if (boss != null)
        {
            // Only the first boss is removed; enemyCount then counts the remaining enemies.
            enemyCount--;
            enemyInfoList.Remove(
                enemyInfoList.Find((item) =>
                {
                    return item.isBoss;
                })
            );
        }

        // Two or more enemies give two rows and two columns; fewer give one row with enemyCount
        // columns. For example, 5 entries including a boss gives Reset(2, 2, 4), and 1 entry gives
        // Reset(1, 1, 1).
        phalanx.Reset(enemyCount >= 2 ? 2 : 1, enemyCount >= 2 ? 2 : enemyCount, enemyCount);

        for (int i = 0; i < enemyCount; i++)
        {
            phalanx.items[i].GetComponent<EnemyItem>().SetEnemyItem(enemyInfoList[i]);
        }

        // The boss slot is hidden when the turn has no boss.
        if (boss != null)
        {
            bossItem.gameObject.SetActive(true);
            bossItem.SetEnemyItem(boss);
        }
        else
        {
            bossItem.gameObject.SetActive(false);
        }
    }

    void OnDisable()
    {
        _Dispose();
    }

    void OnDestroy()
    {
        _Dispose();
    }

    private void _Dispose()
    {
        _turn = null;
        _initCount = 0;
    }
    #endregion
}
