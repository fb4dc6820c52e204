/*
 * Handles sell and use notifications by reading an int array body and forwarding it to the
 * backpack proxy's request methods. Other names routed here fall to default and do nothing.
 */
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using JZWLEngine.Managers;

public class BackPackCmd : SimpleCommand 
{
    public static string NAME = "BackPackCmd";

	public override void Execute(INotification notification)
	{
        BackPackProxy proxy = Facade.RetrieveProxy(BackPackProxy.NAME) as BackPackProxy;
        switch (notification.Name)
		{
			case BackPackNotes.SELL_GOODS:
				// The body is [goodsId, num].
				int[] sellData = notification.Body as int[];
				proxy.SellGoods(sellData);
				break;
			case BackPackNotes.USE_GOODS:
				int[] useData = notification.Body as int[];
				// The body layout is [heroId, goodsId, count], and count is narrowed to short.
				proxy.UseGoods(useData[0], useData[1], (short)useData[2]);
				break;
			default:
				break;
		}
	}
}
