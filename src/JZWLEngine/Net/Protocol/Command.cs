using System;

namespace JZWLEngine.Net.Protocol
{
	/// <summary>
	/// Base of the message classes; a subclass names its message through CmdAttribute.
	/// </summary>
	public class Command
	{
		public Command() { }
	}

	/// <summary>
	/// Binds a Command class to a message id and the type its reply body decodes into (null: no body).
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
	public class CmdAttribute : Attribute
	{
		public readonly int id;
		public readonly Type type;
		public readonly string description;
		public readonly bool flag;

		public CmdAttribute(int id, Type type, string description, bool flag = true)
		{
			this.id = id;
			this.type = type;
			this.description = description;
			this.flag = flag;
		}
	}
}
