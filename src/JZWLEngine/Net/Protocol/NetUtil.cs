using System.Net;
using System.Net.Sockets;

namespace JZWLEngine.Net.Protocol
{
	/// <summary>
	/// Address helpers for the login path.
	/// </summary>
	public static class NetUtil
	{
		/// <summary>
		/// The first IPv4 address of a host name; an address is returned as it is.
		/// </summary>
		public static string GetIPByDns(string host)
		{
			IPAddress ip;
			if (IPAddress.TryParse(host, out ip)) return host;
			foreach (IPAddress a in Dns.GetHostAddresses(host))
			{
				if (a.AddressFamily == AddressFamily.InterNetwork) return a.ToString();
			}
			return host;
		}
	}
}
