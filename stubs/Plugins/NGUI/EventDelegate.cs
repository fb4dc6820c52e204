// Stand-in for NGUI's EventDelegate: a callback kept in the lists of buttons, inputs and tweens.
using System.Collections.Generic;

public class EventDelegate
{
	public delegate void Callback();

	private Callback _callback;

	public EventDelegate(Callback call)
	{
		_callback = call;
	}

	public void Execute()
	{
		if (_callback != null) _callback();
	}

	/// <summary>
	/// Runs every delegate of the list, over a copy so a callback may change the list.
	/// </summary>
	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		foreach (EventDelegate del in list.ToArray())
		{
			if (del != null) del.Execute();
		}
	}
}
