/*
 * Command that maps the GET_NEXT_CHAPTER and GET_PRE_CHAPTER notifications onto BookProxy paging;
 * other names are ignored.
 */
using PureMVC.Patterns;
using PureMVC.Interfaces;
public class CmdPageBook : SimpleCommand{

    public override void Execute(INotification notification){
        BookProxy proxy = Facade.RetrieveProxy(BookProxy.NAME) as BookProxy;
        switch (notification.Name) {
            case "GET_NEXT_CHAPTER":
                proxy.PageNext();
                break;
            case "GET_PRE_CHAPTER":
                proxy.PagePre();
                break;
            default:
                break;
        }
    }
}
