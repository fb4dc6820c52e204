/// <summary>
/// Holds six action event codes, 4000 to 4005, in a nested enum.
/// </summary>
public  class EventID
{
	public enum EventIDAction{
		Action1 = 4000,
		Action2 = 4001,
		Action3 = 4002,
		Action4 = 4003,
		Action5 = 4004,
		Action6 = 4005,
		
	}
	public EventID ()
	{
	}
}
