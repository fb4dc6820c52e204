/*
 * Handles a task's jump request: it closes other screens, records the destination kind on
 * TaskProxy, then opens the matching screen. The notification body is an object array. Element 0
 * is an int array whose first value selects a Type. Element 1 is a turn id as a numeric string,
 * and element 2 is a BattlePanel.IsShowAgain, both read only by the two PVE kinds. For those kinds
 * a specific turn opens only when its unlock and level checks pass; otherwise a hint is shown and
 * nothing more happens.
 */
using System;
using String = System.String;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using JZWLEngine.Managers;
using NetProtocol;
using UnityEngine;

/// <summary>
/// 任务式：进入副本战斗（普通本，精英本）
/// 任务式：进入商店界面（金币商店）
/// </summary>
public class GotoCmd : SimpleCommand
{
    /// <summary>
    /// Values match the first entry of a task template's goto_type; Taskitems compares them as
    /// ints.
    /// </summary>
    public enum Type
    {
        Turn = 1,
        CommonPve = 2,
        Guild = 3,
        ElitePve = 4,
        Hero = 5,
        Expedition = 6,
        Gold = 7,
        Sports = 8,
        Activity = 9,
        Box = 10,
    }

    public override void Execute(INotification notification)
    {
        TaskProxy proxy = Facade.RetrieveProxy(TaskProxy.NAME) as TaskProxy;

        object[] _body = notification.Body as object[];
        int[] type = _body[0] as int[];

        // Placement used for the coin-exchange window in the Gold case.
        Vector3 _localPos = new Vector3(0, -24, 0);

        _CloseAllPanels((Type)type[0]);
        _SetGotoType(proxy, (Type)type[0]);

        switch ((Type)type[0])
        {
            case Type.Turn:
                BookModule.EnterIn(false);
                SendNotification("GOTO_TURN_CONTENT", null);
                break;
            case Type.CommonPve:
                // Int32.Parse throws if element 1 is null or not a number.
                Config.BookTurn turn = BookManager.instance.GetBookTurn(Int32.Parse(_body[1] as string));// 获取书籍副本，此时因为任务是普通副本所以传入普通副本的id

                // A found turn needs its previous turn passed and then the chapter level limit
                // met; for example, a limit of 20 at player level 18 only shows open_limit with
                // 20.
                if (turn != null)
                {
                    if (BookManager.instance.IsPreTurnPassed(turn))
                    {
                        if (PlayerManager.me.playerLevel < turn.chapter.chapter.levelLimit)
                            Hint.Show(OTManager.Get("open_limit", turn.chapter.chapter.levelLimit.ToString()));
                        else
                        {
                            SendNotification("HIDE_TASK_PANEL");
                            BookModule.EnterIn(false);
                            SendNotification("GOTO_TURN_CONTENT", new object[] { int.Parse(_body[1] as String), (BattlePanel.IsShowAgain)_body[2] });
                        }
                    }
                    else
                        Hint.Show(OTManager.Get("hint_copy_not_activated"));
                }
                else
                {
                    // When no turn matches the id, the book opens on the normal PVE list instead.
                    SendNotification("HIDE_TASK_PANEL");
                    BookModule.EnterIn(false);
                    SendNotification("TASK_GOTO_PVE", DotaType.Normal);
                }
                break;
            case Type.Guild:
                SendNotification("HIDE_TASK_PANEL");
                ModuleManager.instance.AddAdditionalModule(typeof(GuildModule), null);
                break;
            case Type.ElitePve:
                Config.BookTurn eliteturn = BookManager.instance.GetBookTurn(Int32.Parse((_body[1] as string)));// 获取书籍副本，此时因为任务是精英副本所以传入精英副本的id

                if (eliteturn != null)
                {
                    // An elite turn opens with its normal chapter passed and its previous turn passed.
                    if (BookManager.instance.IsRelatedNormalChapterPassed(eliteturn.chapter) && BookManager.instance.IsPreTurnPassed(eliteturn))
                    {
                        if (PlayerManager.me.playerLevel < eliteturn.chapter.chapter.levelLimit)
                            Hint.Show(OTManager.Get("open_limit", eliteturn.chapter.chapter.levelLimit.ToString()));
                        else
                        {
                            SendNotification("HIDE_TASK_PANEL");
                            BookModule.EnterIn(false);
                            SendNotification("GOTO_TURN_CONTENT", new object[] { int.Parse((_body[1] as String)), (BattlePanel.IsShowAgain)_body[2] });
                        }
                    }
                    else
                        Hint.Show(OTManager.Get("hint_copy_not_activated"));
                }
                else
                {
                    // With no matching elite turn, the elite list opens only if two checks pass:
                    // the first elite chapter's level limit is met, and the last turn of the first
                    // normal chapter has at least one star. Each failed check shows its own hint
                    // and returns.
                    Config.BookChapter elite = BookManager.instance.GetChapter(DotaType.Elite, 0);
                    Config.BookChapter Normal = BookManager.instance.GetChapter(DotaType.Normal, 0);

                    if (elite.chapter.levelLimit > PlayerManager.me.playerLevel)
                    {
                        Hint.Show(OTManager.Get("copy_open_limit", elite.chapter.levelLimit.ToString()));
                        return;
                    }

                    Turn_data turndata = BookManager.instance.GetTurnData(Normal.turns[Normal.turns.Count - 1]);

                    if (turndata == null || turndata.star <= 0)
                    {
                        Hint.Show(OTManager.Get("copy_elite_not_open"));
                        return;
                    }

                    SendNotification("HIDE_TASK_PANEL");
                    BookModule.EnterIn(false);
                    SendNotification("TASK_GOTO_PVE", DotaType.Elite);
                }
                break;
            case Type.Hero:
                SendNotification("HIDE_TASK_PANEL");
                SendNotification("SHOW_HERO_PANEL");
                break;
            case Type.Expedition:
                SendNotification("HIDE_TASK_PANEL");
                SendNotification("SHOW_EXPEDITION_PANEL");
                break;
            case Type.Gold:
                // Gold opens the coin-exchange window on the 2D UI layer and does not hide the
                // task panel.
                GameObject obj = Pool.Get("GUI_ExchangeCoin", Scene.Instance.uiLayer2D);
                obj.transform.localPosition = _localPos;
                break;
            case Type.Sports:
                SendNotification("HIDE_TASK_PANEL");
                SendNotification("SHOW_PVP_PANEL");
                break;
            case Type.Activity:
                SendNotification("HIDE_TASK_PANEL");
                SendNotification("SHOW_ACTIVITY_BATTLE_PANEL");
                break;
            case Type.Box:
                SendNotification("HIDE_TASK_PANEL");
                SendNotification("SHOW_LOTTERY");
                break;
        }
    }

    /// <summary>
    /// Gold is skipped, so its window opens with the current screens left in place.
    /// </summary>
    private void _CloseAllPanels(Type type)
    {
        if (type != Type.Gold)
        {
            SendNotification("HIDE_BATTLE_PANEL");
            SendNotification("HIDE_EXPEDITION_PANEL");
            SendNotification("HIDE_PVP_PANEL");
            SendNotification("HIDE_ACTIVITY_BATTLE_PANEL");
            SendNotification("HIDE_LOTTERY");
        }
    }

    /// <summary>
    /// The three battle kinds are all stored as Turn, so startType never holds CommonPve or
    /// ElitePve.
    /// </summary>
    private void _SetGotoType(TaskProxy proxy, Type type)
    {
        if (type == Type.Turn || type == Type.CommonPve || type == Type.ElitePve)
            proxy.startType = Type.Turn;
        else
            proxy.startType = type;
    }
}
