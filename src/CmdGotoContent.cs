/*
 * Command that routes content jumps to BookProxy by notification type rather than name: a
 * chapter's first turn, a chapter's current turn, or a fixed turn, each taken from the body.
 * Unknown types do nothing.
 */
using System;
using PureMVC.Interfaces;
using PureMVC.Patterns;

/// <summary>
/// Main command.
/// </summary>
public class CmdGotoContent: SimpleCommand
{
    public override void Execute (INotification notification)
    {
        var proxy = Facade.RetrieveProxy(BookProxy.NAME) as BookProxy;
        switch (notification.Type)
        {
            case ("BOOK_GOTO_CHAPTER_FIRST"):
                proxy.GotoChapterFirstTurn(notification.Body as Config.BookChapter);
                break;
            case ("BOOK_GOTO_CHAPTER_TURN"):
                proxy.GotoChapterCurrentTurn(notification.Body as Config.BookChapter);
                break;
            case ("BOOK_GOTO_CHAPTER_FIXED"):
                proxy.GotoTurn(notification.Body as Config.BookTurn);
                break;
            default:
                break;
        }
    }
}
