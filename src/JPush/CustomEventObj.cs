/*
 * Extends CustomEvent with a set of event-name strings and two extra public fields. The
 * constructor passes an empty type to the base and then sets type itself, so the result matches
 * base(eventType).
 */
namespace JPush
{
	public class CustomEventObj : CustomEvent
	{
		public static string EVENT_JPUSH = "event_jpush";
		public static string EVENT_INIT_JPUSH = "event_init_jpush";
		public static string EVENT_STOP_JPUSH = "event_stop_jpush"; 
		public static string EVENT_RESUME_JPUSH = "event_resume_jpush";
		public static string EVENT_SET_TAGS = "event_set_tags";
		public static string EVENT_SET_ALIAS = "event_set_alias";
		public static string EVENT_SET_PUSH_TIME = "event_set_push_time";
		
		public bool rockOn = true;
		public int myCustomEventVar1;
		
		public CustomEventObj (string eventType = "") : base(string.Empty)
		{
			type = eventType;
		} 
	}
}
