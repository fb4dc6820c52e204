using System.Collections;

namespace JPush
{
	public class CustomEvent
	{
		private string _type;                      // The message name you want to broadcast.
		public string type
		{
			get { return _type; }
			set { _type = value; }
		}
		
		/// <summary>
		/// Starts empty, so arguments is non-null unless replaced with null.
		/// </summary>
		private Hashtable _arguments = new Hashtable(); // Pass custom arguments to the event.
		public Hashtable arguments 
		{
			get { return _arguments; }
			set { _arguments = value; }
		}
		
		public CustomEvent(string eventType = "")
		{
			_type = eventType;
		}
	}
}
