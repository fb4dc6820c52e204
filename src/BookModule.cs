/*
 * Sets up and tears down the book feature inside the facade. Start registers BookProxy,
 * BookMediator and the command mappings, and dispose removes the same set by name; both unload
 * unused assets. EnterIn adds the module only if it is absent, and in "again" mode tells the
 * mediator which chapter was open so that closing the battle panel can return to it.
 */
using Config;
using JZWLEngine.Managers;
using JZWLEngine.Managers.Helper;
using UnityEngine;

public class BookModule : BaseModule
{
    public BookModule ()
        : base (null)
    {

    }


    protected override void _Start ()
    {
        Resources.UnloadUnusedAssets ();

        facade.RegisterProxy ( new BookProxy () );
        facade.RegisterMediator ( new BookMediator () );
        // Three notes map to CmdPageBook, and TASK_GOTO_PVE and GOTO_TURN_CONTENT both map to
        // GotoTurn.
        facade.RegisterCommand ( BookNotes.BOOK_PAGED, typeof ( CmdPageBook ) );
        facade.RegisterCommand ( BookNotes.GET_NEXT_CHAPTER, typeof ( CmdPageBook ) );
        facade.RegisterCommand ( BookNotes.GET_PRE_CHAPTER, typeof ( CmdPageBook ) );
        facade.RegisterCommand ( BookNotes.BOOK_GOTO_CONTENT, typeof ( CmdGotoContent ) );
        facade.RegisterCommand ( BookNotes.BOOK_ENTER_COPY_FIGHT, typeof ( EnterCopyFightCmd ) );
        facade.RegisterCommand ( "EXTERNAL_EXIT_DOTA", typeof ( ExitCopyFightCmd ) );
        facade.RegisterCommand ( BookNotes.BOOK_WIPE_COPY, typeof ( WipeCopyCmd ) );
        facade.RegisterCommand ( "TASK_GOTO_PVE", typeof ( GotoTurn ) );
        facade.RegisterCommand ( "GOTO_TURN_CONTENT", typeof ( GotoTurn ) );
    }

    protected override void _Dispose ()
    {
       
        // Removing the mediator runs its OnRemove, which recycles the battle panel.
        facade.RemoveMediator ( BookMediator.NAME );
        facade.RemoveProxy ( BookProxy.NAME );
        facade.RemoveCommand ( BookNotes.BOOK_PAGED );
        facade.RemoveCommand ( BookNotes.GET_NEXT_CHAPTER );
        facade.RemoveCommand ( BookNotes.GET_PRE_CHAPTER );
        facade.RemoveCommand ( BookNotes.BOOK_GOTO_CONTENT );
        facade.RemoveCommand ( BookNotes.BOOK_ENTER_COPY_FIGHT );
        facade.RemoveCommand ( "EXTERNAL_EXIT_DOTA" );
        facade.RemoveCommand ( BookNotes.BOOK_WIPE_COPY ); 
        facade.RemoveCommand ( "TASK_GOTO_PVE" );
        facade.RemoveCommand ( "GOTO_TURN_CONTENT" );
        Resources.UnloadUnusedAssets ();
    }

    public static void EnterIn (bool isAgainModel )
    {
        // If the module already exists, its proxy's current chapter is kept; otherwise bookItem
        // stays null, so SHOW_BOOK_AGAIN carries null and closing the battle panel later quits the
        // module.
        bool isExistModule = ModuleManager.instance.ExistAdditionalModule ( typeof ( BookModule ) );
        BookChapter bookItem = null;
        BookProxy bookProxy = facade.RetrieveProxy ( BookProxy.NAME ) as BookProxy;
        if ( isExistModule )
        {
            bookItem = bookProxy.currentChapter;
        } else
        {
            ModuleManager.instance.AddAdditionalModule ( typeof ( BookModule ),null );
        }
        if ( isAgainModel )
        {
            facade.SendNotification ( BookNotes.SHOW_BOOK_AGAIN,bookItem );
        }
    }
}
