namespace ServerConsts
{
	/// <summary>
	/// Message ids the request watchers (OfflineSender, WaitCall) leave untracked.
	/// </summary>
	public static class ServerConstsEntry
	{
		public const int HEAT = 10006;			// PackageType.PING
		public const int LOGIN_UP = 10000;		// PackageType.PLATFORM_LOGIN
		public const int RE_LOGIN_UP = 10001;	// PackageType.RECONNECT
		public const int RE_LOGIN_DOWN = 10001;	// the reconnect reply comes back under the same id
		// Every reply here carries its error code and there are no offline-event messages, so
		// these two ids never occur.
		public const int RESPONSE_CODE_DOWN = -1;
		public const int OFFLINE_EVENT_END_DOWN = -2;
	}
}
