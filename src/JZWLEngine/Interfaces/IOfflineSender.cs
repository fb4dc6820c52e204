// Own code (the maker's missing framework): a sender that queues messages while the socket is
// down and sends them again after a reconnect (ProtocolManager.offlineSender).
namespace JZWLEngine.Interfaces
{
	public interface IOfflineSender
	{
		void Send(int code, object data);
		void ReSend();
	}
}
