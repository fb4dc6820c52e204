namespace JZWLEngine.Interfaces
{
	/// <summary>
	/// Takes the requests ProtocolManager.SendMessage would send, so they can wait out a lost connection.
	/// </summary>
	public interface IOfflineSender
	{
		void Send(int code, object data);
		void ReSend();
	}
}
