/*
 * Elite level panel that attaches its three button handlers on enable and removes them on disable
 * or destroy. The reward grid is filled only after two init calls, one from OnEnable and one from
 * SetTurn, in either order. Fight sends BOOK_ENTER_COPY_FIGHT with the current turn's id, All Turn
 * only logs, and Read does nothing.
 */
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Config;

/// <summary>
/// 精英关卡
/// </summary>
public class GUIBookTurnBElite : MonoBehaviour
{
    public const int MAX_MAIL_COUNT = 10; // 最大邮件数量
    public const int INIT_LEVEL = 2; // 有2次初始化
    public UIButton btnFight;
    public UIButton btnAllTurn;
    public UIButton btnRead;
    public UILabel txtVigour; // 人气
    public Phalanx phalanx;
    private BookTurn _turn;
    private int _initCount;

    private void OnEnable()
    {
        Pool.GetComponent<UIEventListener>(btnFight).onClick += _OnClickFight;
        Pool.GetComponent<UIEventListener>(btnAllTurn).onClick += _OnClickAllTurn;
        Pool.GetComponent<UIEventListener>(btnRead).onClick += _OnClickRead;
        // The sweep button always starts disabled each time the panel is enabled.
        btnAllTurn.isEnabled = false;
        _Init();
    }

    void _OnClickRead(GameObject go)
    {

    }

    void _OnClickAllTurn(GameObject go)
    {
        JZLog.Log("扫荡关卡");
    }

    void _OnClickFight(GameObject go)
    {
        JZLog.Log("进入战斗");
        Facade.Instance.SendNotification("BOOK_ENTER_COPY_FIGHT", _turn.id);
    }

    public BookProxy proxy { get { return Facade.Instance.RetrieveProxy(BookProxy.NAME) as BookProxy; } }

    /// <summary>
    /// The page is cast to BookTurn; the reward grid built in _Init reads _turn.turn.rewards.
    /// </summary>
    public void SetTurn(Config.BookItem page)
    {
        _turn = page as Config.BookTurn;
        _Init();
    }

    void _Init()
    {
        _initCount++;
        // The first call only counts and returns. The second call, at count 2, builds a 3 by 3
        // grid with one cell per reward. _Dispose sets the count back to 0, so each enable cycle
        // needs SetTurn again before the grid is rebuilt.
        if (_initCount < INIT_LEVEL) { return; }
        // 初始化
        phalanx.Reset(3, 3, _turn.turn.rewards.Count);
    }

    void OnDisable()
    {
        _Dispose();
    }
    void OnDestroy()
    {
        _Dispose();
    }

    /// <summary>
    /// This can run twice in a row, from OnDisable and then OnDestroy. Removing an event handler
    /// that is no longer attached has no effect.
    /// </summary>
    void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(btnFight).onClick -= _OnClickFight;
        Pool.GetComponent<UIEventListener>(btnAllTurn).onClick -= _OnClickAllTurn;
        Pool.GetComponent<UIEventListener>(btnRead).onClick -= _OnClickRead;
        _turn = null;
        _initCount = 0;
    }
}
